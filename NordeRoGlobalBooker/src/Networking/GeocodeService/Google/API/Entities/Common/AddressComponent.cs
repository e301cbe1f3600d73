using System.Collections.Generic;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common
{
    /// <summary>
    /// One part of a place's address, such as its street or country, with the kinds it is.
    /// </summary>
    public class AddressComponent
    {
        [JsonProperty("short_name")]
        public string ShortName { get; set; }

        [JsonProperty("types", ItemConverterType = typeof(StringEnumConverter))]
        public IEnumerable<AddressComponentType> Types { get; set; }
    }
}
