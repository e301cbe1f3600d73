using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Response
{
    /// <summary>
    /// A prediction's text split into the place's name and the rest of its address.
    /// </summary>
    public class StructuredFormatting
    {
        [JsonProperty("main_text")]
        public string MainText { get; set; }

        [JsonProperty("secondary_text")]
        public string SecondaryText { get; set; }

        /// <summary>
        /// Both parts joined with ", ", such as "Heuston Station, Dublin 8"; a blank part is left
        /// out.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(SecondaryText) ? MainText : string.IsNullOrWhiteSpace(MainText) ? SecondaryText : MainText + ", " + SecondaryText;
        }
    }
}
