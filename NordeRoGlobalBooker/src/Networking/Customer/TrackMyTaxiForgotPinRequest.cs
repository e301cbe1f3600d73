using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class TrackMyTaxiForgotPinRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/TrackMyTaxiForgotPin, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public TrackMyTaxiForgotPinRequest(RequestType requestType, TrackMyTaxiForgotPinRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "TrackMyTaxiForgotPin")
        {
            RequestObject = requestData;
        }
    }
}
