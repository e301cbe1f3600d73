/*
 * Asks for one booking's status by PUT to the Booking controller's Status action, identified only
 * by an id string, and parses the reply into a BookingStatus.
 */
using System.Net.Http;
using NordeRo.GlobalBooker.Models;


using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class StatusRequest : WebAPIRequest
    {
        /// <summary>
        /// The string goes straight to the base as the id and RequestObject is never set, so the id
        /// is the only input supplied.
        /// </summary>
        public StatusRequest(Models.RequestType requestType,
                                        string requestData) :
            base(requestType, "Booking", requestData, HttpMethod.Put, "Status")
        {
        }
    }


    public class StatusResponse : WebAPIResponse
    {
        public StatusResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<Models.BookingStatus>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
