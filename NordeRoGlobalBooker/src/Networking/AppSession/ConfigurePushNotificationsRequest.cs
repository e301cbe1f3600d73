/*
 * Builds an AppSession/ConfigurePushNotifications call with HttpMethod.Post, passing null as the
 * third base argument and holding the given data as RequestObject.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class ConfigurePushNotificationsRequest : WebAPIRequest
    {
        public ConfigurePushNotificationsRequest(RequestType requestType, ConfigurePushNotificationsRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "ConfigurePushNotifications")
        {
            RequestObject = requestData;
        }
    }
}
