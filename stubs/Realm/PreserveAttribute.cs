using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's linker hint. It marks members that are reached by reflection; nothing
    /// reads it here.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
