/*
 * Builds a POST call to the Booking controller's Create action and parses the JSON reply into
 * CreateBookingResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class CreateRequest : WebAPIRequest
    {
        /// <summary>
        /// The id argument is null, so the call is named only by controller and action, and
        /// everything about the booking sits in RequestObject.
        /// </summary>
        public CreateRequest(Models.RequestType requestType,
                             CreateBookingRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "Create")
        {
            this.RequestObject = requestData;
        }
    }


    public class CreateResponse : WebAPIResponse
    {
        public CreateResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<CreateBookingResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
