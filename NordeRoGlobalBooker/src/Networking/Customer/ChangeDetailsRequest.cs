using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeDetailsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/ChangeDetails, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public ChangeDetailsRequest(RequestType requestType, ChangeCustomerDetailsRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "ChangeDetails")
        {
            RequestObject = requestData;
        }
    }
}
