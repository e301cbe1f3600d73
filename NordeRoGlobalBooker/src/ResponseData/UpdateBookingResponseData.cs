/*
 * Returns the booking's status after an update, plus a Message.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class UpdateBookingResponseData : MessageResponse
    {
        public BookingStatus BookingStatus { get; set; }

    }
}
