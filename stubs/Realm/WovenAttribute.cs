using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for the attribute Realm's weaver puts on a class, naming its helper.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType)
        {
            HelperType = helperType;
        }

        public Type HelperType { get; }
    }
}
