/*
 * Names a fleet, a car type and a location for a nearby vehicles request.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class GetNearbyVehiclesRequestData
    {
        public NameIdentifierPair Fleet { get; set; }
        public NameIdentifierPair CarType { get; set; }
        public GEOLocation GEOLocation { get; set; }
    }
}
