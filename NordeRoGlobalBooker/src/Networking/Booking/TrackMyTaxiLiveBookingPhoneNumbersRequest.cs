/*
 * Posts TrackMyTaxiLiveBookingPhoneNumberRequestData to the Booking controller's
 * TrackMyTaxiLiveBookingPhoneNumbers action and reads the reply as a MessageResponse plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class TrackMyTaxiLiveBookingPhoneNumbersRequest : WebAPIRequest
    {
        public TrackMyTaxiLiveBookingPhoneNumbersRequest(Models.RequestType requestType,
                                                   TrackMyTaxiLiveBookingPhoneNumberRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "TrackMyTaxiLiveBookingPhoneNumbers")
        {
            this.RequestObject = requestData;
        }
    }


    public class TrackMyTaxiLiveBookingPhoneNumbersResponse : WebAPIResponse
    {
        public TrackMyTaxiLiveBookingPhoneNumbersResponse(string responseJson) :
            base(responseJson)
        {
            // Only a MessageResponse comes back, so the result is a message rather than booking
            // data; malformed JSON throws out of the constructor.
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
