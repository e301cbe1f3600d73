using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NordeRo.GlobalBooker.ResponseData;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The host's settings and fleets, home or roaming, stored by Realm so they are there on the
    /// next start. The fleets are kept as JSON with the stamp they came under.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class HostConfiguration : RealmObject
    {
        [Preserve]
        public HostConfiguration()
        {
        }

        public HostConfiguration(GetHostConfigurationResponseData hostConfiguration, bool isHome)
        {
            IsHome = isHome;
            HostSettings = hostConfiguration.HostSettings;
            if (hostConfiguration.Fleets?.InSync == DataStampedResponse<List<FleetDetailsResponse>>.InSyncCode.No)
            {
                FleetDataStamp = hostConfiguration.Fleets.DataStamp;
                FleetsJson = JsonConvert.SerializeObject(hostConfiguration.Fleets.Data);
            }
        }

        public bool IsHome { get; set; }

        public AppSettingsHost HostSettings { get; set; }

        public string FleetDataStamp { get; set; }

        public string FleetsJson { get; set; }

        /// <summary>
        /// Read from the JSON on each get, so changes to the list are not kept. Empty when no
        /// fleets have been received.
        /// </summary>
        [Ignored]
        public IList<FleetDetails> Fleets => string.IsNullOrWhiteSpace(FleetsJson) ? new List<FleetDetails>() : JsonConvert.DeserializeObject<List<FleetDetails>>(FleetsJson);

        /// <summary>
        /// The fleet with this identifier, or null.
        /// </summary>
        public FleetDetails GetFleet(string identifier)
        {
            return Fleets.FirstOrDefault(f => string.CompareOrdinal(f.Identifier, identifier) == 0);
        }

        /// <summary>
        /// The settings are replaced; the fleets only when the reply says the stored ones are out
        /// of date.
        /// </summary>
        public void Update(GetHostConfigurationResponseData hostConfiguration, Realm realm)
        {
            using (var transaction = realm.BeginWrite())
            {
                HostSettings = hostConfiguration.HostSettings;
                if (hostConfiguration.Fleets?.InSync == DataStampedResponse<List<FleetDetailsResponse>>.InSyncCode.No)
                {
                    FleetDataStamp = hostConfiguration.Fleets.DataStamp;
                    FleetsJson = JsonConvert.SerializeObject(hostConfiguration.Fleets.Data);
                }
                transaction.Commit();
            }
        }
    }
}
