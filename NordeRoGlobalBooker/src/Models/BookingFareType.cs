/*
 * Whether a booking's fare is metered or fixed in advance.
 */
namespace NordeRo.GlobalBooker.Models
{
    public enum BookingFareType
    {
        Metered,
        FixedFare
    }
}
