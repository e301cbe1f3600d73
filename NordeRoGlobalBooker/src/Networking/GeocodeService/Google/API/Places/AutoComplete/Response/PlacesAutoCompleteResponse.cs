using System.Collections.Generic;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Response
{
    /// <summary>
    /// The predictions for the typed text, best first.
    /// </summary>
    public class PlacesAutoCompleteResponse : BaseResponse
    {
        [JsonProperty("predictions")]
        public IEnumerable<Prediction> Predictions { get; set; }
    }
}
