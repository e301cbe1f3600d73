using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiRemovePhoneNumberRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/TrackMyTaxiRemovePhoneNumber, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public TrackMyTaxiRemovePhoneNumberRequest(RequestType requestType, TrackMyTaxiRemovePhoneNumberRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "TrackMyTaxiRemovePhoneNumber")
        {
            RequestObject = requestData;
        }
    }
}
