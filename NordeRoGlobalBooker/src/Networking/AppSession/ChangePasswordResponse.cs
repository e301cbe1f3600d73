/*
 * Turns ChangePassword reply JSON into an AppResponse of ChangePasswordResponseData. A JSON null
 * gives a null envelope, so reading Data then throws.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class ChangePasswordResponse : WebAPIResponse
    {
        public ChangePasswordResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<ChangePasswordResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
