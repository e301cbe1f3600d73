/*
 * Holds startup settings as plain strings and doubles. These cover service credentials and map
 * keys, the home city and its centre point, system identifiers, and the names of classes for
 * geocoding, nearby places, routing and time zones. It has no logic or defaults, so every value is
 * null or zero until set.
 */
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    public class AppStartupConfig
    {
        public string CustomerName { get; set; }

        public string CabChargeAppID { get; set; }

        public string CabChargePassword { get; set; }

        public string DefaultUrl { get; set; }

        public string FourSquareClientID { get; set; }

        public string FourSquareClientSecret { get; set; }

        public string GoogleMapsClientID { get; set; }

        public string GoogleMapsCryptoKey { get; set; }

        public string GoogleMapsWebClientAPIKey { get; set; }

        public string GoogleMapsAPIKey { get; set; }

        public string GoogleMapsPlaceLookupKey { get; set; }

        public string HomeCity { get; set; }

        /// <summary>
        /// No range check is made on the centre coordinates.
        /// </summary>
        public double CityCentreLatitude { get; set; }

        public double CityCentreLongitude { get; set; }

        public string HomeGeocodeServiceClass { get; set; }

        public string HomeSystemID { get; set; }

        public string NearestPlacesServiceClass { get; set; }

        public string RoamingGeocodeServiceClass { get; set; }

        public string RoutingServiceClass { get; set; }

        public string SystemGroup { get; set; }

        public string TimeZoneServiceClass { get; set; }
    }
}
