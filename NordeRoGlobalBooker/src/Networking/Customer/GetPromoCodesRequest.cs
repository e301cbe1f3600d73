using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetPromoCodesRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/GetPromoCodes, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public GetPromoCodesRequest(RequestType requestType, GetPromoCodesRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "GetPromoCodes")
        {
            RequestObject = requestData;
        }
    }
}
