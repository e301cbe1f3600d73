/*
 * Posts a list of BookingIdentifier values to the Booking controller's GetStatusUpdateForBookings
 * action and reads back a list of BookingStatus with its header.
 */
using System.Collections.Generic;
using System.Net.Http;
using NordeRo.GlobalBooker.Models;


using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetStatusUpdateForBookingsRequest : WebAPIRequest
    {
        public GetStatusUpdateForBookingsRequest(Models.RequestType requestType,
                                        List<BookingIdentifier> requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "GetStatusUpdateForBookings")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetStatusUpdateForBookingsResponse : WebAPIResponse
    {
        public GetStatusUpdateForBookingsResponse(string responseJson) :
            base(responseJson)
        {
            // Response holds the deserialized list; if the JSON Data is null, Response is null
            // rather than an empty list, so callers should check before iterating.
            var response = JsonConvert.DeserializeObject<AppResponse<List<BookingStatus>>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
