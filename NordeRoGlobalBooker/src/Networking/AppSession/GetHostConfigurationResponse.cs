/*
 * Reads GetHostConfiguration reply JSON as an AppResponse of GetHostConfigurationResponseData. It
 * then copies the envelope's Data to Response and its Header to Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class GetHostConfigurationResponse : WebAPIResponse
    {
        public GetHostConfigurationResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetHostConfigurationResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
