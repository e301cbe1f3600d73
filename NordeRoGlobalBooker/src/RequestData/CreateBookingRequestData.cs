/*
 * Holds the booking to create, its requested date type, an outload filter and device data.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class CreateBookingRequestData
    {

        public BookingDetails Booking { get; set; }

        public BookingDateType RequestedDateType { get; set; }

        public string OutloadTargetFilter { get; set; }

        public string DeviceData { get; set; }
    }
}
