/*
 * Adapts the fused location provider's callback to two delegates, one for availability changes and
 * one for new locations. A result holding locations passes its first entry on. An empty result
 * reports false to the availability delegate and then passes null to the location delegate. Either
 * delegate may be null, and that call is then skipped.
 */
using System;
using System.Linq;
using Android.Gms.Location;
using Android.Locations;

namespace NordeRo.GlobalBooker.LocationProvider
{
    public class FusedLocationProviderCallback : LocationCallback
    {
        private readonly Action<bool> _locationAvailabiltyAction;
        private readonly Action<Location> _locationUpdateAction;

        public FusedLocationProviderCallback(Action<bool> locationAvailabiltyAction,
            Action<Location> locationUpdateAction)
        {
            _locationAvailabiltyAction = locationAvailabiltyAction;
            _locationUpdateAction = locationUpdateAction;
        }

        public override void OnLocationAvailability(LocationAvailability locationAvailability)
        {
            _locationAvailabiltyAction?.Invoke(locationAvailability.IsLocationAvailable);
        }

        public override void OnLocationResult(LocationResult result)
        {
            if (result.Locations.Any())
            {
                _locationUpdateAction?.Invoke(result.Locations.First());
            }
            else
            {
                _locationAvailabiltyAction?.Invoke(false);
                // Listeners receive this null right after the false availability flag, so the
                // location delegate must accept null.
                _locationUpdateAction?.Invoke(null);
            }
        }
    }
}
