namespace NordeRo.GlobalBooker.Models
{
    public class ServiceBase
    {
        /// <summary>
        /// Gets the full URL to the service (e.g. http://127.0.0.1:8080). This is used when the
        /// passenger is roaming away from their home system.
        /// </summary>
        /// <value>The full URL to the service.</value>
        public string RoamingURL { get; set; }

        /// <summary>
        /// Gets if compression of the  http stream is enabled. This is used when the
        /// passenger is roaming away from their home system.
        /// </summary>
        /// <value>if compression http stream is enabled.</value>
        public bool RoamingCompressionEnabled { get; set; }

        /// <summary>
        /// Gets the full URL to the service (e.g. http://127.0.0.1:8080). This is used when the
        /// passenger is in their home system.
        /// </summary>
        /// <value>The full URL to the service.</value>
        public string HomeURL { get; set; }

        /// <summary>
        /// Gets if compression of the  http stream is enabled. This is used when the
        /// passenger is in their home system.
        /// </summary>
        /// <value>if compression http stream is enabled.</value>
        public bool HomeCompressionEnabled { get; set; }

        /// <summary>
        /// Gets the full home system city name
        /// </summary>
        /// <value>The full home system city name.</value>
        public string HomeSystemCityName { get; set; }

        /// <summary>
        /// Gets if the passenger is currently roaming away from their home system.
        /// </summary>
        /// <value><c>true</c> if is roaming; otherwise, <c>false</c>.</value>
        public bool IsRoaming { get; set; }

        /// <summary>
        /// Gets if the passenger is currently serviced by their systems.
        /// </summary>
        /// <value><c>true</c> if is serviced; otherwise, <c>false</c>.</value>
        public bool IsServiced { get; set; }

        /// <summary>
        /// Gets the service failure message.
        /// </summary>
        /// <value>The service failure message.</value>
        public string ServiceFailureMessage { get; set; }

        /// <summary>
        /// Not tied to roaming or home, unlike the URL and compression settings above.
        /// </summary>
        public bool FixedPriceEnabled { get; set; }
    }
}
