using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeDefaultsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/ChangeDefaults, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public ChangeDefaultsRequest(RequestType requestType, ChangeCustomerDefaultsRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "ChangeDefaults")
        {
            RequestObject = requestData;
        }
    }
}
