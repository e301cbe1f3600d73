/*
 * Builds a PUT call to the Booking controller's Cancel action for one booking, keeping the cancel
 * data as the request body object, and turns the JSON reply into a cancel payload plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class CancelRequest : WebAPIRequest
    {
        /// <summary>
        /// The id handed to the base is the nested Identifier string; if requestData or its
        /// Identifier is null, the null-conditional chain passes null instead of throwing.
        /// </summary>
        public CancelRequest(Models.RequestType requestType,
                              CancelBookingRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Put, "Cancel")
        {
            this.RequestObject = requestData;
        }
    }


    public class CancelResponse : WebAPIResponse
    {
        public CancelResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<CancelBookingResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
