/*
 * Returns the created Booking with a Message from MessageResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class CreateBookingResponseData : MessageResponse
    {
        public Booking Booking { get; set; }

    }
}
