using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Response
{
    /// <summary>
    /// The place found, or none with a status and error message.
    /// </summary>
    public class PlacesDetailsResponse : BaseResponse
    {
        [JsonProperty("result")]
        public DetailsResult Result { get; set; }
    }
}
