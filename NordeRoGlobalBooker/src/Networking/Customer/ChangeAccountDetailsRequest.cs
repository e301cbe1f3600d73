using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeAccountDetailsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/ChangeAccountDetails, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public ChangeAccountDetailsRequest(RequestType requestType, ChangeAccountDetailsRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "ChangeAccountDetails")
        {
            RequestObject = requestData;
        }
    }
}
