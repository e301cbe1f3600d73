/*
 * Decodes the JSON reply to CancelRegistrationRequest, whose data is a plain message, into
 * Response and Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class CancelRegistrationResponse : WebAPIResponse
    {
        public CancelRegistrationResponse(string responseJson) : base(responseJson)
        {
            // A reply of JSON null throws below, and Send counts that as a failed send.
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
