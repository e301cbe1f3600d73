/*
 * Parses the tracking phone numbers reply as
 * AppResponse<TrackMyTaxiRetrievePhoneNumberResponseData>, after the base class gets the raw JSON;
 * its Data becomes Response and its Header becomes Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiRetrievePhoneNumbersResponse : WebAPIResponse
    {
        public TrackMyTaxiRetrievePhoneNumbersResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<TrackMyTaxiRetrievePhoneNumberResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
