using System;
using System.Collections.Generic;
using System.Linq;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API
{
    /// <summary>
    /// A query to one of the web APIs: its path below the base address Utils.GoogleApiUrl gives,
    /// and its query-string parameters.
    /// </summary>
    public abstract class BaseRequest
    {
        /// <summary>
        /// The endpoint below the base address, such as "maps/api/place/details/json".
        /// </summary>
        protected abstract string Path { get; }

        /// <summary>
        /// The parameters, each "name=value" or a bare flag name; null entries are left out.
        /// </summary>
        protected abstract IEnumerable<string> GetQueryParameters();

        public Uri GetUri()
        {
            return new Uri(Utils.Utils.Instance.GoogleApiUrl + Path + "?" + string.Join("&", GetQueryParameters().Where(parameter => parameter != null)));
        }

        /// <summary>
        /// "name=value" with the value escaped; null for an empty value, so it is left out.
        /// </summary>
        protected static string Parameter(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? null : name + "=" + Uri.EscapeDataString(value);
        }
    }
}
