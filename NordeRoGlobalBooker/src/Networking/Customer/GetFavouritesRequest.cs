using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetFavouritesRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/GetFavourites, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public GetFavouritesRequest(RequestType requestType, GetFavouritesRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "GetFavourites")
        {
            RequestObject = requestData;
        }
    }
}
