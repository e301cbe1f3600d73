/*
 * Reads the terms acceptance reply: the raw JSON goes to the base class, then is parsed as
 * AppResponse<MessageResponse> to fill Response and Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSettings
{
    public class AcceptTermsAndConditionsResponse : WebAPIResponse
    {
        public AcceptTermsAndConditionsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
