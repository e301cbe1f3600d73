/*
 * Reads the delete-favourite reply: the base class gets the raw JSON, which is then parsed as
 * AppResponse<DeleteFavouriteResponseData> to set Response and Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class DeleteFavouriteResponse : WebAPIResponse
    {
        public DeleteFavouriteResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<DeleteFavouriteResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
