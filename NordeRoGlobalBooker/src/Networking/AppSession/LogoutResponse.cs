/*
 * Parses Logout reply JSON into an AppResponse of LogoutResponseData, exposing its Data as
 * Response and its Header as Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class LogoutResponse : WebAPIResponse
    {
        public LogoutResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<LogoutResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
