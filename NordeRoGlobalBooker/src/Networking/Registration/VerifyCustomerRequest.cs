using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class VerifyCustomerRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Registration/VerifyCustomer, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public VerifyCustomerRequest(RequestType requestType, VerifyCustomerRequestData requestData) : base(requestType, "Registration", null, HttpMethod.Post, "VerifyCustomer")
        {
            RequestObject = requestData;
        }
    }
}
