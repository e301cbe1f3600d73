/*
 * The forgotten PIN reply carries the shared MessageResponse payload: the base class gets the raw
 * JSON, then Data fills Response and Header fills Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiForgotPinResponse : WebAPIResponse
    {
        public TrackMyTaxiForgotPinResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
