/*
 * Identifies a booking, stored as a Realm object and serialized to JSON. Only members marked
 * JsonProperty are serialized, because of opt-in mode. Clone and Update copy all five fields,
 * while Equals compares only the identifier string and the roaming flag.
 */
using Newtonsoft.Json;
using Realms;
using System;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve(AllMembers = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class BookingIdentifier : RealmObject, ICloneable, IEquatable<BookingIdentifier>
    {
        [JsonProperty]
        public string Identifier { get; set; }

        [JsonProperty]
        public bool IsRoaming { get; set; }

        [JsonProperty]
        public string SystemID { get; set; }

        [JsonProperty]
        public string URLIdentifier { get; set; }

        [JsonProperty]
        public string UserBookingReference { get; set; }

        /// <summary>
        /// Returns a new, unmanaged object that has not been added to any Realm. String.Clone
        /// returns the same instance, so the strings are shared, which is harmless because strings
        /// are immutable.
        /// </summary>
        public object Clone()
        {
            return new BookingIdentifier
            {
                Identifier = Identifier?.Clone() as string,
                IsRoaming = IsRoaming,
                SystemID = SystemID?.Clone() as string,
                URLIdentifier = URLIdentifier?.Clone() as string,
                UserBookingReference = UserBookingReference?.Clone() as string
            };
        }

        /// <summary>
        /// Overwrites all five fields from the argument, and a null argument leaves this object
        /// unchanged. When this object is managed by a Realm, the call must run inside a write
        /// transaction.
        /// </summary>
        public void Update(BookingIdentifier bookingIdentifier)
        {
            if (bookingIdentifier == null)
            {
                return;
            }
            Identifier = bookingIdentifier.Identifier?.Clone() as string;
            IsRoaming = bookingIdentifier.IsRoaming;
            SystemID = bookingIdentifier.SystemID?.Clone() as string;
            URLIdentifier = bookingIdentifier.URLIdentifier?.Clone() as string;
            UserBookingReference = bookingIdentifier.UserBookingReference?.Clone() as string;
        }

        /// <summary>
        /// Equality uses only Identifier (ordinal) and IsRoaming. SystemID and the references are
        /// ignored. A null other is not equal, and GetHashCode is not overridden to match.
        /// </summary>
        public bool Equals(BookingIdentifier other)
        {
            if (other == null)
                return false;
            if (string.CompareOrdinal(Identifier, other.Identifier) == 0)
            {
                return IsRoaming == other.IsRoaming;
            }
            return false;
        }

        /// <summary>
        /// Parameterless constructor, which both Realm and Json.NET need to create instances.
        /// </summary>
        [Preserve]
        public BookingIdentifier()
        {
        }
    }
}
