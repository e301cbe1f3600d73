/*
 * Posts ConfigurationRequestData to the CustomerApp controller's AppConfiguration action and
 * parses the reply into ConfigurationResponseData plus header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class AppConfigurationRequest : WebAPIRequest
    {
        public AppConfigurationRequest(Models.RequestType requestType, ConfigurationRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "AppConfiguration")
        {
            this.RequestObject = requestData;
        }
    }


    public class AppConfigurationResponse : WebAPIResponse
    {
        public AppConfigurationResponse(string responseJson) :
            base(responseJson)
        {
            // The base constructor runs before this line, so deserialization happens only after
            // the raw JSON has been handed to WebAPIResponse.
            var response = JsonConvert.DeserializeObject<AppResponse<ConfigurationResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
