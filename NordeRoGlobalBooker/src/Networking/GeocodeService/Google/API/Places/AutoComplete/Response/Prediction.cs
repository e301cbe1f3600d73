using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Response
{
    /// <summary>
    /// One place that matches the typed text; its details are fetched by PlaceId.
    /// </summary>
    public class Prediction
    {
        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("structured_formatting")]
        public StructuredFormatting StructuredFormatting { get; set; }
    }
}
