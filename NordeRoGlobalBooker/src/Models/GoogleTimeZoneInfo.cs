using Newtonsoft.Json;
using System.Linq;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Deserialised from the time-zone lookup's JSON; property names map to the service's camelCase
    /// keys.
    /// </summary>
    public class GoogleTimeZoneInfo
    {
        //
        // Summary:
        //     Data Member for the daylight savings offset time
        [JsonProperty(PropertyName = "dstOffset")]
        public double DSTOffset
        {
            get;
            set;
        }

        //
        // Summary:
        //     Data Member for the raw time offset time
        [JsonProperty(PropertyName = "rawOffset")]
        public double RawOffset
        {
            get;
            set;
        }

        //
        // Summary:
        //     Data Member for the status of the request
        [JsonProperty(PropertyName = "status")]
        public string Status
        {
            get;
            set;
        }

        //
        // Summary:
        //     Data Member for The ID for the timezone
        [JsonProperty(PropertyName = "timeZoneId")]
        public string TimeZoneID
        {
            get;
            set;
        }

        //
        // Summary:
        //     Data Member for the timezone name
        [JsonProperty(PropertyName = "timeZoneName")]
        public string TimeZoneName
        {
            get;
            set;
        }

        //
        // Summary:
        //     Error message from Google
        [JsonProperty(PropertyName = "error_message")]
        public string ErrorMessage
        {
            get;
            set;
        }
    }
}
