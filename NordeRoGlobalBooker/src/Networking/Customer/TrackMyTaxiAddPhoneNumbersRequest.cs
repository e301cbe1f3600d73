using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiAddPhoneNumbersRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/TrackMyTaxiAddPhoneNumbers, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public TrackMyTaxiAddPhoneNumbersRequest(RequestType requestType, TrackMyTaxiAddPhoneNumberRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "TrackMyTaxiAddPhoneNumbers")
        {
            RequestObject = requestData;
        }
    }
}
