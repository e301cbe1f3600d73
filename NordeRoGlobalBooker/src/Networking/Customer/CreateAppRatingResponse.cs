/*
 * Deserializes the app rating reply as AppResponse<CreateAppRatingResponseData> once the base
 * class has the raw JSON, then copies Data to Response and Header to Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class CreateAppRatingResponse : WebAPIResponse
    {
        public CreateAppRatingResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<CreateAppRatingResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
