/*
 * Returns host settings along with the fleet list, which is wrapped in a DataStampedResponse.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetHostConfigurationResponseData
    {
        public AppSettingsHost HostSettings { get; set; }
        public DataStampedResponse<List<FleetDetailsResponse>> Fleets { get; set; }

    }
}
