/*
 * Decodes the JSON reply to RegisterCustomerRequest into Response and Header; WebAPIRequest.Send
 * finds this class by swapping Request for Response in the name.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class RegisterCustomerResponse : WebAPIResponse
    {
        public RegisterCustomerResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<RegisterCustomerResponseData>>(responseJson);
            Response = response.Data;
            // Without a header, Success reads false.
            Header = response.Header;
        }
    }
}
