using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class RegisterCustomerRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Registration/RegisterCustomer, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public RegisterCustomerRequest(RequestType requestType, RegisterCustomerRequestData requestData) : base(requestType, "Registration", null, HttpMethod.Post, "RegisterCustomer")
        {
            RequestObject = requestData;
        }
    }
}
