/*
 * Parses the reply to adding tracking phone numbers as
 * AppResponse<TrackMyTaxiAddPhoneNumberResponseData>, after the base class takes the raw JSON;
 * Data becomes Response and Header becomes Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiAddPhoneNumbersResponse : WebAPIResponse
    {
        public TrackMyTaxiAddPhoneNumbersResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<TrackMyTaxiAddPhoneNumberResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
