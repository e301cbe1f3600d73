using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class DeleteFavouriteRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/DeleteFavourite, and the given data becomes the body sent to the
        /// service.
        /// </summary>
        public DeleteFavouriteRequest(RequestType requestType, DeleteFavouriteRequestData requestData) : base(requestType, "Customer", null, HttpMethod.Post, "DeleteFavourite")
        {
            RequestObject = requestData;
        }
    }
}
