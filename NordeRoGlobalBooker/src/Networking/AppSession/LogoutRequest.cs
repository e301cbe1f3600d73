/*
 * Builds an AppSession/Logout call with HttpMethod.Post; it takes no request data, so
 * RequestObject is never set here.
 */
using NordeRo.GlobalBooker.Models;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class LogoutRequest : WebAPIRequest
    {
        public LogoutRequest(RequestType requestType) : base(requestType, "AppSession", null, HttpMethod.Post, "Logout")
        {
        }
    }
}
