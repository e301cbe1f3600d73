/*
 * Sends SplitPaymentRequestData by PUT to the Booking controller, keyed by the booking's id, and
 * reads the reply as a BookingStatus plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class SplitPaymentsRequest : WebAPIRequest
    {
        /// <summary>
        /// The action string is SplitPaymentsRequest, matching the class name rather than a shorter
        /// verb; the id comes from the nested Identifier and is null if either level is null.
        /// </summary>
        public SplitPaymentsRequest(Models.RequestType requestType,
                               SplitPaymentRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Put, "SplitPaymentsRequest")
        {
            this.RequestObject = requestData;
        }
    }


    public class SplitPaymentsResponse : WebAPIResponse
    {
        public SplitPaymentsResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<Models.BookingStatus>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
