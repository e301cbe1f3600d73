/*
 * Registers the Android application object that gives the shared booking base application a fixed
 * startup configuration. The constructor builds that configuration and passes it up, so it is in
 * place before Android calls OnCreate.
 */
using Android.App;
using Android.Runtime;
using NordeRo.GlobalBooker.Models;

namespace RenroRo
{
    #region Attributes

    // Marks this class as the app's Application subclass, so Android creates it when the process
    // starts.
    [Application]

    #endregion Attributes

    internal class RenroRoApplication : NordeRo.GlobalBooker.GlobalBookerApplication {
        #region Constructor

        public RenroRoApplication(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
            // DefaultUrl uses the RENRORO_DEFAULT_URL environment variable when it is set, and
            // otherwise the built-in address below.
            var appConfig = new AppStartupConfig {
                CustomerName = "NXT",
                CabChargeAppID = "YOUR_CABCHARGE_APP_ID",
                CabChargePassword = "YOUR_CABCHARGE_PASSWORD",
                DefaultUrl = System.Environment.GetEnvironmentVariable("RENRORO_DEFAULT_URL") ?? "https://booking.example/GA",
                GoogleMapsClientID = "YOUR_GOOGLE_MAPS_CLIENT_ID",
                GoogleMapsCryptoKey = "YOUR_GOOGLE_MAPS_CRYPTO_KEY",
                GoogleMapsWebClientAPIKey = "YOUR_GOOGLE_MAPS_WEB_CLIENT_API_KEY",
                GoogleMapsAPIKey = "YOUR_GOOGLE_MAPS_API_KEY",
                GoogleMapsPlaceLookupKey = "YOUR_GOOGLE_MAPS_PLACE_LOOKUP_KEY",
                HomeCity = "Dublin",
                CityCentreLatitude = 53.34973,
                CityCentreLongitude = -6.260262,
                HomeGeocodeServiceClass = "NordeRo.GlobalBooker.Networking.GeocodeService.LORRIRIA.LORRIRIAGeocodeAddressService",
                HomeSystemID = "NRC",
                NearestPlacesServiceClass = "FourSquareNearestPlacesService",
                RoamingGeocodeServiceClass = "GoogleGeocodeAddressService",
                RoutingServiceClass = "GoogleRoutingService",
                SystemGroup = "NRCG",
                TimeZoneServiceClass = "GoogleTimeZoneService",
            };

            // The configuration is set inside the constructor, which runs before OnCreate.
            SetStartupConfigConfig(appConfig);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nothing is added to startup here; keep the base call so the base class's own OnCreate
        /// work still runs.
        /// </summary>
        public override void OnCreate() {
            base.OnCreate();
        }

        #endregion
    }

}
