/*
 * Carries the favourites data stamp that the caller already holds.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class GetFavouritesRequestData
    {
        public string DataStamp { get; set; }
    }
}
