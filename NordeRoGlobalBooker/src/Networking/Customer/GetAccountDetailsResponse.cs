/*
 * Parses the account details reply as AppResponse<GetAccountDetailsResponseData>; the base
 * constructor runs first with the raw JSON, then Data and Header are copied over.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetAccountDetailsResponse : WebAPIResponse
    {
        public GetAccountDetailsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetAccountDetailsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
