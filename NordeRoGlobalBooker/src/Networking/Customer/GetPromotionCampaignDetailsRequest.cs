using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetPromotionCampaignDetailsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/GetPromotionCampaignDetails, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public GetPromotionCampaignDetailsRequest(RequestType requestType, GetPromotionCampaignDetailsRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "GetPromotionCampaignDetails")
        {
            RequestObject = requestData;
        }
    }
}
