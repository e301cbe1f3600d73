using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for the attribute Realm's weaver puts on each stored property. In a class that has
    /// any, only these properties are stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute
    {
    }
}
