/*
 * Returns the favourites list, stamped, with a Message from MessageResponse.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class DeleteFavouriteResponseData : MessageResponse
    {
        public DataStampedResponse<List<FavoriteLocation>> Favourites { get; set; }
    }
}
