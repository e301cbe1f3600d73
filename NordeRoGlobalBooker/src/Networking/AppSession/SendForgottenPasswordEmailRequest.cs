/*
 * Builds an AppSession/SendForgottenPasswordEmail call with HttpMethod.Post and a null third base
 * argument, carrying the given SendForgottenPasswordEmailRequestData as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class SendForgottenPasswordEmailRequest : WebAPIRequest
    {
        public SendForgottenPasswordEmailRequest(RequestType requestType, SendForgottenPasswordEmailRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "SendForgottenPasswordEmail")
        {
            RequestObject = requestData;
        }
    }
}
