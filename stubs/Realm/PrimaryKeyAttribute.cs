using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's PrimaryKey attribute: Find looks objects up by this property, and adding
    /// an object with a key already stored replaces the stored one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }
}
