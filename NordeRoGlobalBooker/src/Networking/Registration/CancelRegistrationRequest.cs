using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class CancelRegistrationRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Registration/CancelRegistration, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public CancelRegistrationRequest(RequestType requestType, CancelRegistrationRequestData requestData) : base(requestType, "Registration", null, HttpMethod.Post, "CancelRegistration")
        {
            RequestObject = requestData;
        }
    }
}
