using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class ResendVerificationRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Registration/ResendVerification, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public ResendVerificationRequest(RequestType requestType, ResendVerificationRequestData requestData) : base(requestType, "Registration", null, HttpMethod.Post, "ResendVerification")
        {
            RequestObject = requestData;
        }
    }
}
