/*
 * Optional booking features a booking can offer, with None meaning no feature is selected.
 */
namespace NordeRo.GlobalBooker.Models
{
    public enum BookingFeatureType
    {
        None,
        FareEstimate,
        Tips,
        CarType,
        Remarks,
        PaymentMethod,
        Bid,
        PreferredService,
        PromoCode,
    }
}
