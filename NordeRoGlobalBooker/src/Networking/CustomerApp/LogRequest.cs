/*
 * Posts LogRequestData to the CustomerApp controller's Log action and parses the JSON reply into
 * LogResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class LogRequest : WebAPIRequest
    {
        public LogRequest(Models.RequestType requestType,
                          LogRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "Log")
        {
            this.RequestObject = requestData;
        }
    }


    public class LogResponse : WebAPIResponse
    {
        public LogResponse(string responseJson) :
            base(responseJson)
        {
            // Malformed JSON makes DeserializeObject throw, so a failed parse surfaces as an
            // exception from this constructor.
            var response = JsonConvert.DeserializeObject<AppResponse<LogResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
