/*
 * Carries free-text address for a lookup that returns a location.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class LatLongForAddressRequestData
    {
        public string Address { get; set; }
    }
}
