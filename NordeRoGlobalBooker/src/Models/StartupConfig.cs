namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The start-up settings the app hands to the library, read through from the AppStartupConfig
    /// it wraps.
    /// </summary>
    public class StartupConfig
    {
        private readonly AppStartupConfig _config;

        public StartupConfig(AppStartupConfig config)
        {
            _config = config;
        }

        public string DefaultUrl => _config.DefaultUrl;

        public string SystemGroup => _config.SystemGroup;

        public string HomeSystemID => _config.HomeSystemID;

        public string HomeCity => _config.HomeCity;

        public string HomeGeocodeServiceClass => _config.HomeGeocodeServiceClass;

        /// <summary>
        /// A new location on each read, so callers may change it.
        /// </summary>
        public GEOLocation HomeCityCentre => new GEOLocation
        {
            Latitude = _config.CityCentreLatitude,
            Longitude = _config.CityCentreLongitude
        };

        /// <summary>
        /// The same point as HomeCityCentre, as a coordinate (whose longitude is spelled
        /// Longitue).
        /// </summary>
        public GeoLocationCoordinate CityCentre => new GeoLocationCoordinate
        {
            Latitude = _config.CityCentreLatitude,
            Longitue = _config.CityCentreLongitude
        };
    }
}
