using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The time zone of a place as a time-zone lookup reports it: the zone id (such as
    /// "Australia/Sydney"), its name, and the offsets from UTC in seconds at the time asked about.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TimeZone : RealmObject, ICloneable
    {
        public string TimeZoneID { get; set; }

        public string TimeZoneName { get; set; }

        /// <summary>
        /// Standard offset from UTC, in seconds.
        /// </summary>
        public double RawOffset { get; set; }

        /// <summary>
        /// Daylight saving offset added to RawOffset, in seconds.
        /// </summary>
        public double DSTOffset { get; set; }

        /// <summary>
        /// Returns an unmanaged copy.
        /// </summary>
        public object Clone()
        {
            return new TimeZone
            {
                TimeZoneID = TimeZoneID?.Clone() as string,
                TimeZoneName = TimeZoneName?.Clone() as string,
                RawOffset = RawOffset,
                DSTOffset = DSTOffset
            };
        }
    }
}
