using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a new favourite with the updated stamped list.
    /// </summary>
    public class AddFavouriteResponseData : MessageResponse
    {
        public DataStampedResponse<List<FavoriteLocation>> Favourites { get; set; }
    }
}
