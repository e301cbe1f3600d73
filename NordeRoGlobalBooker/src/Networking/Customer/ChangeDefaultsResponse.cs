/*
 * Parses the change-defaults reply as AppResponse<MessageResponse>, the shared message payload,
 * once the base class has the raw JSON; Data becomes Response, Header becomes Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeDefaultsResponse : WebAPIResponse
    {
        public ChangeDefaultsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
