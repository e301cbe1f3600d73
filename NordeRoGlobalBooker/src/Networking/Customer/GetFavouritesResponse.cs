/*
 * Parses the favourites list reply as AppResponse<GetFavouritesResponseData>; the base class first
 * gets the raw JSON, then Response and Header are filled.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetFavouritesResponse : WebAPIResponse
    {
        public GetFavouritesResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetFavouritesResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
