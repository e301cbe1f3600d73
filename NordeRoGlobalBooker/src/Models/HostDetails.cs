using System.Collections.Generic;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The host addresses and home area the booking service gives at start-up.
    /// </summary>
    public class HostDetails
    {
        public HostDetails(HostResponseData hostResponse)
        {
            HomeURL = hostResponse.HomeURL;
            RoamingURL = hostResponse.RoamingURL;
            HomeSystemBoundaries = hostResponse.HomeSystemBoundaries?.Data;
        }

        public string HomeURL { get; }

        public string RoamingURL { get; }

        /// <summary>
        /// The corners of the home area; null when the reply carried none.
        /// </summary>
        public List<GEOLocation> HomeSystemBoundaries { get; }
    }
}
