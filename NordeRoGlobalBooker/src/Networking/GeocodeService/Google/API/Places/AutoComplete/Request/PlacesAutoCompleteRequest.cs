/*
 * Builds the query string for a Places autocomplete lookup: each set property yields one
 * parameter, and BaseRequest drops the null ones before joining them with "&".
 */
using System.Collections.Generic;
using System.Globalization;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Request
{
    /// <summary>
    /// Place predictions for typed text, around Location within Radius metres; with Strictbounds
    /// only places inside that circle come back.
    /// </summary>
    public class PlacesAutoCompleteRequest : BaseRequest
    {
        public string Key { get; set; }

        public string Input { get; set; }

        public string SessionToken { get; set; }

        public bool Strictbounds { get; set; }

        public double? Radius { get; set; }

        public Location Location { get; set; }

        protected override string Path => "maps/api/place/autocomplete/json";

        protected override IEnumerable<string> GetQueryParameters()
        {
            yield return Parameter("input", Input);
            yield return Parameter("key", Key);
            yield return Parameter("sessiontoken", SessionToken);
            // Invariant culture keeps the decimal point a dot, so 53.35 and -6.26 give
            // "53.35,-6.26" even where commas mark decimals; a null Location sends no parameter.
            yield return Location == null ? null : Parameter("location", string.Format(CultureInfo.InvariantCulture, "{0},{1}", Location.Latitude, Location.Longitude));
            yield return Parameter("radius", Radius?.ToString(CultureInfo.InvariantCulture));
            // Strictbounds goes out as a bare flag with no value, and only when true.
            yield return Strictbounds ? "strictbounds" : null;
        }
    }
}
