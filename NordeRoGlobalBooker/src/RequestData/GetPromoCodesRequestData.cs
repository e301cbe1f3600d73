namespace NordeRo.GlobalBooker.RequestData
{
    /// <summary>
    /// The stamps of the promo code lists and the payback credit status the app holds.
    /// </summary>
    public class GetPromoCodesRequestData
    {
        public string CurrentPromotionsDataStamp { get; set; }

        public string CustomerPromocodesDataStamp { get; set; }

        public string PaybackCreditStatusDataStamp { get; set; }
    }
}
