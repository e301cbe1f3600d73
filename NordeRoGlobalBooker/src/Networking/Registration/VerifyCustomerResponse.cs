/*
 * Decodes the JSON reply to VerifyCustomerRequest into Response and Header; with no header,
 * Success is false while Result reads Success.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class VerifyCustomerResponse : WebAPIResponse
    {
        public VerifyCustomerResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<VerifyCustomerResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
