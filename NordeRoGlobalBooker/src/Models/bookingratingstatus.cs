/*
 * Plain data holder, not stored in Realm: an identifier with RatingSummitted and IsRoaming flags.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class BookingRatingStatus
    {
        public string Identifier { get; set; }

        public bool RatingSummitted { get; set; }

        public bool IsRoaming { get; set; }
    }
}
