/*
 * Kinds of row in a booking's details, running from Details and Eta through to Promocode, in this
 * declaration order.
 */
namespace NordeRo.GlobalBooker.Models
{
    public enum BookingItemType
    {
        Details,
        Eta,
        PickupTime,
        BookingNumber,
        SplitPayment,
        TrackMyTaxi,
        PaymentType,
        CarType,
        CarNumber,
        Tip,
        Remarks,
        Bid,
        Quote,
        PreferredService,
        PreferredDriver,
        Promocode
    }
}
