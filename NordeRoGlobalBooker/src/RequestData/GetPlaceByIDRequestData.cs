/*
 * Names a place by its integer ID for a place lookup.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class GetPlaceByIDRequestData
    {        
        public int PlaceID { get; set; }
    }
}
