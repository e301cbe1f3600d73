using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common
{
    /// <summary>
    /// Where a place is.
    /// </summary>
    public class Geometry
    {
        [JsonProperty("location")]
        public Location Location { get; set; }
    }
}
