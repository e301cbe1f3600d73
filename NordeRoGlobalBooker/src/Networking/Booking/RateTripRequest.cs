/*
 * Sends TripRatingRequestData by PUT to the Booking controller's RateTrip action, keyed by the
 * booking's id, and parses the reply into a MessageResponse plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class RateTripRequest : WebAPIRequest
    {
        public RateTripRequest(Models.RequestType requestType,
                               TripRatingRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Put, "RateTrip")
        {
            this.RequestObject = requestData;
        }
    }


    public class RateTripResponse : WebAPIResponse
    {
        public RateTripResponse(string responseJson) :
            base(responseJson)
        {
            // The payload is only a MessageResponse, not a refreshed booking, so rating status
            // must be fetched separately.
            var response = JsonConvert.DeserializeObject<AppResponse<MessageResponse>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
