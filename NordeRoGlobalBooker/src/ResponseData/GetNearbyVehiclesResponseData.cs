/*
 * Returns nearby vehicles, the nearest vehicle's time in minutes, and roaming and serviced flags,
 * plus a message for when the area is not serviced.
 */
using System.Collections.Generic;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetNearbyVehiclesResponseData
    {
        public List<VehicleDetails> Vehicles { get; set; }
        public double NearestVehicleInMinutes { get; set; }
        public bool IsRoaming { get; set; }
        public bool IsServiced { get; set; }
        public string ServiceFailureMessage { get; set; }
    }
}
