/*
 * Reads the reply to removing a tracking phone number as
 * AppResponse<TrackMyTaxiRemovePhoneNumberResponseData>; the base constructor gets the raw JSON
 * first, then Response and Header are set.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiRemovePhoneNumberResponse : WebAPIResponse
    {
        public TrackMyTaxiRemovePhoneNumberResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<TrackMyTaxiRemovePhoneNumberResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
