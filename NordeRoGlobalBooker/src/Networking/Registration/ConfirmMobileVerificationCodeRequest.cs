using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class ConfirmMobileVerificationCodeRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Registration/ConfirmMobileVerificationCode, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public ConfirmMobileVerificationCodeRequest(RequestType requestType, ConfirmMobileVerficationCodeRequest requestData) : base(requestType, "Registration", null, HttpMethod.Post, "ConfirmMobileVerificationCode")
        {
            RequestObject = requestData;
        }
    }
}
