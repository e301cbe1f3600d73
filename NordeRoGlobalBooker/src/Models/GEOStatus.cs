/*
 * Snapshots the shared model's last location when constructed; the getter-only properties never
 * change afterwards.
 */
using Android.Locations;

namespace NordeRo.GlobalBooker.Models
{
    public class GEOStatus
    {
        public int Speed { get; }
        public int Direction { get; }
        public double Latitude { get; }
        public double Longitude { get; }

        public GEOStatus()
        {
            var globalBookerModel = GlobalBookerModel.Instance;

            // Casting truncates fractional speed; a null location leaves speed and coordinates at
            // 0.
            this.Speed = (int)(globalBookerModel.LastLocation?.Speed ?? 0);
            this.Direction = 0;

            this.Latitude = globalBookerModel.LastLocation?.Latitude ?? 0;
            this.Longitude = globalBookerModel.LastLocation?.Longitude ?? 0;
        }
    }
}
