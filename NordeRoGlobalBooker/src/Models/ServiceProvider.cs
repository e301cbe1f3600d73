using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The dispatch system that serves a booking.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ServiceProvider : RealmObject, ICloneable
    {
        public string Name { get; set; }

        /// <summary>
        /// Returns an unmanaged copy.
        /// </summary>
        public object Clone()
        {
            return new ServiceProvider
            {
                Name = Name?.Clone() as string
            };
        }
    }
}
