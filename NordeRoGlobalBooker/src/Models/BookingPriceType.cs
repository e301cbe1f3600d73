namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// None is a metered fare; Quote and Bid are fixed prices.
    /// </summary>
    public enum BookingPriceType
    {
        None = 0,
        Quote = 1,
        Bid = 2
    }
}
