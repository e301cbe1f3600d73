/*
 * Builds an AppSession/OpenAuthLogin call with HttpMethod.Post, passing null as the third base
 * argument and keeping the given OpenAuthLoginRequestData as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class OpenAuthLoginRequest : WebAPIRequest
    {
        public OpenAuthLoginRequest(RequestType requestType, OpenAuthLoginRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "OpenAuthLogin")
        {
            RequestObject = requestData;
        }
    }
}
