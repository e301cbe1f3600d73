/*
 * Posts SplitPaymentBookingRequestData to a Booking action and parses the reply into
 * SplitPaymentBookingResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetSplitPaymentBookingDetailsRequest : WebAPIRequest
    {
        /// <summary>
        /// The action string sent is GetBookingDetailsFromRequestTokenForSplitPayment, which
        /// differs from the class name, so a search by class name will not find it; the id argument
        /// is null.
        /// </summary>
        public GetSplitPaymentBookingDetailsRequest(Models.RequestType requestType,
                                              SplitPaymentBookingRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "GetBookingDetailsFromRequestTokenForSplitPayment")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetSplitPaymentBookingDetailsResponse : WebAPIResponse
    {
        public GetSplitPaymentBookingDetailsResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<SplitPaymentBookingResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
