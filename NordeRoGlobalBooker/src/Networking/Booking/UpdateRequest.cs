/*
 * Sends UpdateBookingRequestData by PUT to the Booking controller's Update action for one booking
 * and parses the reply into UpdateBookingResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class UpdateRequest : WebAPIRequest
    {
        /// <summary>
        /// The id is taken from requestData.Identifier.Identifier, and becomes null without
        /// throwing if either level is missing.
        /// </summary>
        public UpdateRequest(Models.RequestType requestType,
                             UpdateBookingRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Put, "Update")
        {
            this.RequestObject = requestData;
        }
    }


    public class UpdateResponse : WebAPIResponse
    {
        public UpdateResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<UpdateBookingResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
