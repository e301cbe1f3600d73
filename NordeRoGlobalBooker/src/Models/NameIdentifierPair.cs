using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// A named item the booking service knows by its identifier, such as a remark, a fleet or a
    /// car type. Stored by Realm inside the objects that hold it.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NameIdentifierPair : RealmObject, ICloneable
    {
        public string Identifier { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Returns an unmanaged copy.
        /// </summary>
        public object Clone()
        {
            return new NameIdentifierPair
            {
                Identifier = Identifier?.Clone() as string,
                Name = Name?.Clone() as string
            };
        }
    }
}
