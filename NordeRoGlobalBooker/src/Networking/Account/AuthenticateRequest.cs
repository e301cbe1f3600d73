/*
 * Builds an Account/Authenticate call with HttpMethod.Put, unlike the Post used by the other calls
 * here, carrying the given data as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Account
{
    public class AuthenticateRequest : WebAPIRequest
    {
        public AuthenticateRequest(RequestType requestType, AuthenticateAccountRequestData requestData) : base(requestType, "Account", null, HttpMethod.Put, "Authenticate")
        {
            RequestObject = requestData;
        }
    }
}
