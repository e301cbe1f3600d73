/*
 * Deserializes the ConfigurePushNotifications reply into an AppResponse of
 * ConfigurePushNotificationsResponseData. The envelope's Data is exposed as Response and its
 * Header as Header, set after the base has taken the raw JSON.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class ConfigurePushNotificationsResponse : WebAPIResponse
    {
        public ConfigurePushNotificationsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<ConfigurePushNotificationsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
