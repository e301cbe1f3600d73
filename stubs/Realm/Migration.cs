namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's migration: the callback changes the objects of NewRealm, which is saved
    /// with the new schema version afterwards.
    /// </summary>
    public class Migration
    {
        internal Migration(Realm newRealm)
        {
            NewRealm = newRealm;
        }

        public Realm NewRealm { get; }
    }
}
