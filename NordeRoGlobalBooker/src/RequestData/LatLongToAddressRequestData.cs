/*
 * Carries a location for a lookup that returns an address.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class LatLongToAddressRequestData
    {
        public GEOLocation GeoLocation { get; set; }
    }
}
