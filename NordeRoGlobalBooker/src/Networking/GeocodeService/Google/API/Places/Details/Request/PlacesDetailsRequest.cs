using System.Collections.Generic;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Request.Enums;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Request
{
    /// <summary>
    /// The details of one place, by the PlaceId an autocomplete prediction gave.
    /// </summary>
    public class PlacesDetailsRequest : BaseRequest
    {
        public string Key { get; set; }

        public string PlaceId { get; set; }

        public string SessionToken { get; set; }

        public FieldTypes Fields { get; set; }

        protected override string Path => "maps/api/place/details/json";

        protected override IEnumerable<string> GetQueryParameters()
        {
            yield return Parameter("place_id", PlaceId);
            // Basic is the only field set there is.
            yield return Parameter("fields", "address_component,formatted_address,geometry,name");
            yield return Parameter("key", Key);
            yield return Parameter("sessiontoken", SessionToken);
        }
    }
}
