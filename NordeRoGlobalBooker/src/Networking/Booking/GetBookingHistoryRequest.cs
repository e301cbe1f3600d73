/*
 * Posts a BookingHistoryRequest to the Booking controller's GetBookingHistory action and parses
 * the JSON reply into a list of Booking models plus a header.
 */
using System.Collections.Generic;
using System.Net.Http;

using NordeRo.GlobalBooker.Models;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetBookingHistoryRequest : WebAPIRequest
    {
        public GetBookingHistoryRequest(Models.RequestType requestType,
                                        BookingHistoryRequest requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "GetBookingHistory")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetBookingHistoryResponse : WebAPIResponse
    {
        public GetBookingHistoryResponse(string responseJson) :
            base(responseJson)
        {
            // The Models qualifier is needed because inside this namespace a bare Booking resolves
            // to the Networking.Booking namespace, not the model type; a JSON null Data leaves
            // Response null.
            var response = JsonConvert.DeserializeObject<AppResponse<List<Models.Booking>>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
