/*
 * Names the favourite location to delete by its identifier.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class DeleteFavouriteRequestData
    {
        public string Identifier { get; set; }
    }
}
