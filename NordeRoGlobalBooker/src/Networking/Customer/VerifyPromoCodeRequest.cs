using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class VerifyPromoCodeRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/VerifyPromoCode, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public VerifyPromoCodeRequest(RequestType requestType, VerifyPromoCodeRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "VerifyPromoCode")
        {
            RequestObject = requestData;
        }
    }
}
