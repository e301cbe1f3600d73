/*
 * Names the booking to cancel by its BookingIdentifier.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class CancelBookingRequestData
    {
        public BookingIdentifier Identifier { get; set; }
    }
}
