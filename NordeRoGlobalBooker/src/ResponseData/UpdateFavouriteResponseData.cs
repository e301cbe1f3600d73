/*
 * Returns the favourites list after an update, wrapped in a DataStampedResponse, along with a
 * Message.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class UpdateFavouriteResponseData : MessageResponse
    {
        public DataStampedResponse<List<FavoriteLocation>> Favourites { get; set; }
    }
}
