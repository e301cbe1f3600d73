/*
 * Returns the customer's favourite locations wrapped in a DataStampedResponse.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetFavouritesResponseData
    {
        public DataStampedResponse<List<FavoriteLocation>> Favourites { get; set; }
    }
}
