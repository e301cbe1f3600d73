/*
 * Posts a list of BookingIdentifier values to the Booking controller's GetBookingRatingStatus
 * action and reads back a list of BookingRatingStatus from the JSON envelope.
 */
using System.Collections.Generic;
using System.Net.Http;

using NordeRo.GlobalBooker.Models;


using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetBookingRatingStatusRequest : WebAPIRequest
    {
        /// <summary>
        /// The list itself becomes RequestObject, so several bookings go in one call; an empty or
        /// null list is passed on as given, and the id argument stays null.
        /// </summary>
        public GetBookingRatingStatusRequest(Models.RequestType requestType,
                                        List<BookingIdentifier> requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "GetBookingRatingStatus")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetBookingRatingStatusResponse : WebAPIResponse
    {
        public GetBookingRatingStatusResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<List<BookingRatingStatus>>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
