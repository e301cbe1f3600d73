/*
 * Builds an Account/GetRequiredDetails call with HttpMethod.Post, passing null as the base's third
 * argument and keeping the given data as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Account
{
    public class GetRequiredDetailsRequest : WebAPIRequest
    {
        public GetRequiredDetailsRequest(RequestType requestType, GetAccountRequiredDetailsRequestData requestData) : base(requestType, "Account", null, HttpMethod.Post, "GetRequiredDetails")
        {
            RequestObject = requestData;
        }
    }
}
