namespace Realms.Weaving
{
    /// <summary>
    /// Stand-in for the helper interface of Realm's weaver. The hand-woven classes implement it;
    /// this store copies values itself and does not call it.
    /// </summary>
    public interface IRealmObjectHelper
    {
        RealmObject CreateInstance();

        void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);

        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
    }
}
