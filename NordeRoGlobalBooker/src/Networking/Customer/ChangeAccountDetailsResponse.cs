/*
 * The raw JSON is handed to the base constructor first, then deserialized as
 * AppResponse<ChangeAccountDetailsResponseData>, whose Data and Header become this object's
 * Response and Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeAccountDetailsResponse : WebAPIResponse
    {
        public ChangeAccountDetailsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<ChangeAccountDetailsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
