using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSettings
{
    public class AcceptTermsAndConditionsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to AppSettings/AcceptTermsAndConditions, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public AcceptTermsAndConditionsRequest(RequestType requestType, AcceptTAndCRequestData requestData) : base(requestType, "AppSettings", null, HttpMethod.Post, "AcceptTermsAndConditions")
        {
            RequestObject = requestData;
        }
    }
}
