namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// How a booking is paid. None means no method is chosen.
    /// </summary>
    public enum BookingPaymentMethod
    {
        None = 0,
        Cash = 1,
        Card = 2,
        Account = 3,
        Other = 4
    }
}
