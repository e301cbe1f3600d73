/*
 * Deserializes OpenAuthLogin reply JSON as an AppResponse of OpenAuthLoginResponseData. The
 * envelope's Data is copied to Response and its Header to Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class OpenAuthLoginResponse : WebAPIResponse
    {
        public OpenAuthLoginResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<OpenAuthLoginResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
