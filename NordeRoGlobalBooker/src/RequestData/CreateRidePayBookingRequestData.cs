/*
 * Holds the values for a ride-pay booking: car info, the card, an optional promo code and an
 * outload filter.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class CreateRidePayBookingRequestData
    {
        public string CarInfo { get; set; }

        public CreditCardRegistration Card { get; set; }

        public string PromoCode { get; set; }

        public string OutloadTargetFilter { get; set; }
    }
}
