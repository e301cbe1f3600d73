using System.Reflection;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's TypeInfoHelper, used by classes that implement IReflectableType.
    /// </summary>
    public static class TypeInfoHelper
    {
        public static TypeInfo GetInfo<T>()
        {
            return typeof(T).GetTypeInfo();
        }
    }
}
