/*
 * Holds a found place as the details reply writes it: its name, full address text, address parts
 * and coordinates, one property per JSON key, matching the fields the details query asks for.
 */
using System.Collections.Generic;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Response
{
    /// <summary>
    /// The place a details query found.
    /// </summary>
    public class DetailsResult
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("formatted_address")]
        public string FormattedAddress { get; set; }

        [JsonProperty("address_components")]
        public IEnumerable<AddressComponent> AddressComponents { get; set; }

        [JsonProperty("geometry")]
        public Geometry Geometry { get; set; }
    }
}
