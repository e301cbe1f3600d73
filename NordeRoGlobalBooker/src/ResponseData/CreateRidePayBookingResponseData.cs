/*
 * Returns the created ride-pay Booking with a Message from MessageResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class CreateRidePayBookingResponseData : MessageResponse
    {
        public Booking Booking { get; set; }

    }
}
