using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiRetrievePhoneNumbersRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/TrackMyTaxiRetrievePhoneNumbers, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public TrackMyTaxiRetrievePhoneNumbersRequest(RequestType requestType, TrackMyTaxiRetrievePhoneNumberRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "TrackMyTaxiRetrievePhoneNumbers")
        {
            RequestObject = requestData;
        }
    }
}
