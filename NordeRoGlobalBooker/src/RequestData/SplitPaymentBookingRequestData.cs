/*
 * Carries the token that names a split payment booking.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class SplitPaymentBookingRequestData
    {
        public string Token { get; set; }
    }
}
