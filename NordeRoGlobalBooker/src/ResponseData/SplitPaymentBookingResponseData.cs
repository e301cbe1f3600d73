/*
 * Returns the split payment Booking with a Message from MessageResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class SplitPaymentBookingResponseData : MessageResponse
    {
        public Booking Booking { get; set; }
    }

}
