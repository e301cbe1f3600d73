/*
 * Request body carrying a single promo code string.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class VerifyPromoCodeRequestData
    {
        public string PromoCode { get; set; }
    }
}
