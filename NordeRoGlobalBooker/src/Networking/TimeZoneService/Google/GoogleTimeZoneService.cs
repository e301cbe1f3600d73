using System;
using System.Globalization;
using System.Net.Http;
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.TimeZoneService.Google
{
    /// <summary>
    /// Looks up the time zone of a place through Google's Time Zone web API, at the base address
    /// Utils.GoogleApiUrl gives.
    /// </summary>
    public class GoogleTimeZoneService
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>
        /// The callback gets the service's reply, whose offsets hold at the given UTC time, or null
        /// when the call or its parsing fails.
        /// </summary>
        public async void GetTimeZone(GEOLocation location, DateTime utcTime, Action<GoogleTimeZoneInfo> callbackAction)
        {
            var url = string.Format(CultureInfo.InvariantCulture, "{0}maps/api/timezone/json?location={1},{2}&timestamp={3}&key={4}",
                                    Utils.Utils.Instance.GoogleApiUrl, location.Latitude, location.Longitude,
                                    new DateTimeOffset(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc)).ToUnixTimeSeconds(),
                                    Uri.EscapeDataString(GlobalBookerModel.Instance.AppConfiguration?.GoogleBrowserAPIKey ?? string.Empty));

            GoogleTimeZoneInfo info = null;
            try
            {
                info = JsonConvert.DeserializeObject<GoogleTimeZoneInfo>(await Client.GetStringAsync(url));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            callbackAction?.Invoke(info);
        }
    }
}
