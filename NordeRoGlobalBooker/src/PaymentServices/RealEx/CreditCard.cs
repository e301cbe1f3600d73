namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    /// <summary>
    /// A card as a new card request sends it to the gateway.
    /// </summary>
    public class CreditCard
    {
        public string CardNumber { get; set; }

        /// <summary>
        /// Month and year as MMYY.
        /// </summary>
        public string ExpiryDate { get; set; }

        public string CardholderName { get; set; }

        public string CardType { get; set; }
    }
}
