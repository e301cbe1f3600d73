using System;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// A taxi on the map: where it is and how far away in minutes.
    /// </summary>
    public class VehicleDetails : ICloneable
    {
        public string Identifier { get; set; }

        public string Registration { get; set; }

        public GEOLocation GEOLocation { get; set; }

        public double? VehicleETAInMinutes { get; set; }

        public object Clone()
        {
            return new VehicleDetails
            {
                Identifier = Identifier?.Clone() as string,
                Registration = Registration?.Clone() as string,
                GEOLocation = GEOLocation?.Clone() as GEOLocation,
                VehicleETAInMinutes = VehicleETAInMinutes
            };
        }

        /// <summary>
        /// Copies every field of the given vehicle over this one.
        /// </summary>
        public void Update(VehicleDetails vehicle)
        {
            Identifier = vehicle.Identifier?.Clone() as string;
            Registration = vehicle.Registration?.Clone() as string;
            GEOLocation = vehicle.GEOLocation?.Clone() as GEOLocation;
            VehicleETAInMinutes = vehicle.VehicleETAInMinutes;
        }
    }
}
