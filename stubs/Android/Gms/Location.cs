// Stand-in of Google Play services' fused location, places and availability checks: locations
// come from what the host is told (Phone.Location).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.OS;

namespace Android.Gms.Location
{
    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;
        public const int PriorityBalancedPowerAccuracy = 102;
        public const int PriorityLowPower = 104;

        public static LocationRequest Create() => new LocationRequest();

        public long Interval { get; private set; }

        public int Priority { get; private set; }

        public LocationRequest SetInterval(long millis)
        {
            Interval = millis;
            return this;
        }

        public LocationRequest SetFastestInterval(long millis) => this;

        public LocationRequest SetPriority(int priority)
        {
            Priority = priority;
            return this;
        }

        public LocationRequest SetSmallestDisplacement(float meters) => this;
    }

    public class LocationCallback : Java.Lang.Object
    {
        public virtual void OnLocationResult(LocationResult result)
        {
        }

        public virtual void OnLocationAvailability(LocationAvailability locationAvailability)
        {
        }
    }

    public class LocationResult : Java.Lang.Object
    {
        internal LocationResult(Android.Locations.Location location)
        {
            Locations = new List<Android.Locations.Location> { location };
        }

        public IList<Android.Locations.Location> Locations { get; }

        public Android.Locations.Location LastLocation => Locations[Locations.Count - 1];
    }

    public class LocationAvailability : Java.Lang.Object
    {
        internal LocationAvailability(bool available)
        {
            IsLocationAvailable = available;
        }

        public bool IsLocationAvailable { get; }
    }

    public class FusedLocationProviderClient : Java.Lang.Object
    {
        public Task<Android.Locations.Location> GetLastLocationAsync() => Task.FromResult(Device.LastLocation);

        public Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper)
        {
            Device.AddLocationCallback(callback);
            return Task.CompletedTask;
        }

        public Task RemoveLocationUpdatesAsync(LocationCallback callback)
        {
            Device.RemoveLocationCallback(callback);
            return Task.CompletedTask;
        }
    }

    public static class LocationServices
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context) => new FusedLocationProviderClient();
    }
}

namespace Android.Gms.Location.Places
{
    public class PlacesOptions : Java.Lang.Object
    {
    }

    public class GeoDataClient : Java.Lang.Object
    {
    }

    public static class PlacesClass
    {
        public static GeoDataClient GetGeoDataClient(Context context, PlacesOptions options) => new GeoDataClient();
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => false;

        public string GetErrorString(int errorCode) => "SUCCESS";
    }
}
