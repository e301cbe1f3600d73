/*
 * Parses GetRequiredDetails reply JSON into an AppResponse of
 * GetAccountRequiredDetailsResponseData, after the base constructor has already received the raw
 * text. Data goes to Response and Header to Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Account
{
    public class GetRequiredDetailsResponse : WebAPIResponse
    {
        public GetRequiredDetailsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetAccountRequiredDetailsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
