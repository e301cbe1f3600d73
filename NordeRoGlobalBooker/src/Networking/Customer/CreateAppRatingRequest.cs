using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class CreateAppRatingRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/CreateAppRating, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public CreateAppRatingRequest(RequestType requestType, CreateAppRatingRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "CreateAppRating")
        {
            RequestObject = requestData;
        }
    }
}
