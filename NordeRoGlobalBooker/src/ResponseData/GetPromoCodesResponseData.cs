using System.Collections.Generic;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// The current promotions, the customer's own promo codes and the payback credit status, each
    /// with its stamp.
    /// </summary>
    public class GetPromoCodesResponseData
    {
        public DataStampedResponse<List<CurrentPromoCode>> CurrentPromotions { get; set; }

        public DataStampedResponse<List<CustomerPromocode>> CustomerPromocodes { get; set; }

        public DataStampedResponse<string> PaybackCreditStatus { get; set; }
    }
}
