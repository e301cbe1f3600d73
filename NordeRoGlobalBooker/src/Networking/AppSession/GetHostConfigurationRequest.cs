/*
 * Builds an AppSession/GetHostConfiguration call with HttpMethod.Post and a null third base
 * argument, storing the given GetHostConfigurationRequestData as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class GetHostConfigurationRequest : WebAPIRequest
    {
        public GetHostConfigurationRequest(RequestType requestType, GetHostConfigurationRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "GetHostConfiguration")
        {
            RequestObject = requestData;
        }
    }
}
