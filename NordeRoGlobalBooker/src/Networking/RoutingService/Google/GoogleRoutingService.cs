using System;
using System.Globalization;
using System.Net.Http;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Networking.RoutingService.Google
{
    /// <summary>
    /// Driving directions from Google's Directions web API, at the base address
    /// Utils.GoogleApiUrl gives. Callers parse the reply as GoogleDirectionsResult.
    /// </summary>
    public class GoogleRoutingService : IRoutingService
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>
        /// The callback gets the reply's JSON text, or null when the call fails.
        /// </summary>
        public async void GetDirections(GEOLocation pickup, GEOLocation destination, Action<string> callbackAction)
        {
            var url = string.Format(CultureInfo.InvariantCulture, "{0}maps/api/directions/json?origin={1},{2}&destination={3},{4}&key={5}",
                                    Utils.Utils.Instance.GoogleApiUrl, pickup.Latitude, pickup.Longitude, destination.Latitude, destination.Longitude,
                                    Uri.EscapeDataString(GlobalBookerModel.Instance.AppConfiguration?.GoogleBrowserAPIKey ?? string.Empty));

            string json = null;
            try
            {
                json = await Client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            callbackAction?.Invoke(json);
        }
    }
}
