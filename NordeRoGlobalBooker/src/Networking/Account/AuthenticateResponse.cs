/*
 * Newtonsoft reads the Authenticate reply as an AppResponse envelope of
 * AuthenticateAccountResponseData. The envelope's Data becomes Response and its Header becomes
 * Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Account
{
    public class AuthenticateResponse : WebAPIResponse
    {
        public AuthenticateResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<AuthenticateAccountResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
