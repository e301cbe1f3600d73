/*
 * Parses the add-favourite reply as AppResponse<AddFavouriteResponseData>, after the base class
 * gets the raw JSON; Data fills Response and Header fills Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class AddFavouriteResponse : WebAPIResponse
    {
        public AddFavouriteResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<AddFavouriteResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
