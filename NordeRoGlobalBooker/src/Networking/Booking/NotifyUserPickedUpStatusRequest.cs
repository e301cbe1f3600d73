/*
 * Sends NotifyUserPickedUpStatusRequestData by PUT to the Booking controller's
 * NotifyUserPickedUpStatus action and reads the reply as a BookingStatus plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class NotifyUserPickedUpStatusRequest : WebAPIRequest
    {
        /// <summary>
        /// The booking's nested Identifier string is the id; a null requestData or Identifier
        /// yields a null id through the null-conditional chain rather than an exception.
        /// </summary>
        public NotifyUserPickedUpStatusRequest(Models.RequestType requestType,
                                               NotifyUserPickedUpStatusRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Put, "NotifyUserPickedUpStatus")
        {
            this.RequestObject = requestData;
        }
    }


    public class NotifyUserPickedUpStatusResponse : WebAPIResponse
    {
        public NotifyUserPickedUpStatusResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<Models.BookingStatus>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
