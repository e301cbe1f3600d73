/*
 * Builds an AppSession/Login call with HttpMethod.Post and null as the third base argument,
 * holding the given LoginRequestData as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class LoginRequest : WebAPIRequest
    {
        public LoginRequest(RequestType requestType, LoginRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "Login")
        {
            RequestObject = requestData;
        }
    }
}
