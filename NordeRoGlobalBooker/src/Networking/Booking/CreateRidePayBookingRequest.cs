/*
 * Sends CreateRidePayBookingRequestData by POST to the Booking controller's CreateRidePayBooking
 * action and reads the reply back as a matching response payload and header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class CreateRidePayBookingRequest : WebAPIRequest
    {
        public CreateRidePayBookingRequest(Models.RequestType requestType,
                                           CreateRidePayBookingRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "CreateRidePayBooking")
        {
            this.RequestObject = requestData;
        }
    }


    public class CreateRidePayBookingResponse : WebAPIResponse
    {
        public CreateRidePayBookingResponse(string responseJson) :
            base(responseJson)
        {
            // The reply is read as an AppResponse envelope whose Data becomes Response and whose
            // Header becomes Header; malformed JSON makes DeserializeObject throw out of the
            // constructor.
            var response = JsonConvert.DeserializeObject<AppResponse<CreateRidePayBookingResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
