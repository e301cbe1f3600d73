/*
 * Reads Login reply JSON as an AppResponse of LoginResponseData. The envelope's Data becomes
 * Response and its Header becomes Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class LoginResponse : WebAPIResponse
    {
        public LoginResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<LoginResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
