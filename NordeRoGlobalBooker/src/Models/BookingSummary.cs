/*
 * Condensed view of a booking built from BookingDetails. The constructor clones fleet, car type,
 * time zone, pickup and destination, so the summary shares none of those objects. It leaves
 * RequestedDateLocal, ExtraStops and Route unset.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
	public class BookingSummary
    {
		public NameIdentifierPair Fleet { get; set; }
		public NameIdentifierPair CarType { get; set; }
		public DateTime? RequestedDateUTC { get; set; }
		public DateTime? RequestedDateLocal { get; set; }
        public TimeZone TimeZoneInfo { get; set; }
		public BookingLocation Pickup { get; set; }
		public BookingLocation Destination { get; set; }
		public BookingLocation[] ExtraStops { get; set; }
        public string Route { get; set; }

		public BookingSummary() { }

        public BookingSummary(BookingDetails booking)
        {
            this.Fleet = booking.Fleet?.Clone() as NameIdentifierPair;
            this.CarType = booking.CarType?.Clone() as NameIdentifierPair;
            // A NextAvailable booking gets the current UTC time, stamped when the summary is
            // constructed; any other type keeps the booking's requested UTC date.
            this.RequestedDateUTC = (booking.RequestedDateType == BookingDateType.NextAvailable ? DateTime.UtcNow : booking.RequestedDateUTC);
            this.TimeZoneInfo = booking.TimeZoneInfo?.Clone() as TimeZone;
            this.Pickup = booking.Pickup?.Clone() as BookingLocation;
            this.Destination = booking.Destination?.Clone() as BookingLocation;
        }
	}
}
