/*
 * Names a booking and a driver identifier for fetching that driver's photo.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class GetBookingDriverPhotoRequestData
    {
        public BookingIdentifier Identifier { get; set; }
        public string DriverIdentifier { get; set; }
    }
}
