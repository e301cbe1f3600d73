using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's Ignored attribute: the property is not stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }
}
