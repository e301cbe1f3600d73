using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class AddFavouriteRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/AddFavourite, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public AddFavouriteRequest(RequestType requestType, AddFavouriteRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "AddFavourite")
        {
            RequestObject = requestData;
        }
    }
}
