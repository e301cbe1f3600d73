/*
 * Builds an AppSession/ChangePassword call with HttpMethod.Post and a null third base argument,
 * attaching the given ChangePasswordRequestData as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class ChangePasswordRequest : WebAPIRequest
    {
        public ChangePasswordRequest(RequestType requestType, ChangePasswordRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "ChangePassword")
        {
            RequestObject = requestData;
        }
    }
}
