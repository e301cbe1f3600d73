using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Text;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.RoutingService.Google;
using NordeRo.GlobalBooker.Networking.TimeZoneService.Google;

namespace NordeRo.GlobalBooker.Utils
{
    /// <summary>
    /// Shared helpers: time zones and local times of places, map zooming, HTML text and polyline
    /// encoding.
    /// </summary>
    public class Utils
    {
        #region Fields

        static readonly Lazy<Utils> Lazy = new Lazy<Utils>(() => new Utils());

        /// <summary>
        /// The zone of the last successful time-zone lookup; null until one has come back.
        /// </summary>
        private TimeZoneInfo _lastTimeZone;

        #endregion

        public static Utils Instance => Lazy.Value;

        /// <summary>
        /// Base address of the Google map web APIs, ending in "/". The setting
        /// RENRORO_GOOGLE_API_URL points it elsewhere, such as at a stand-in server.
        /// </summary>
        public string GoogleApiUrl => Environment.GetEnvironmentVariable("RENRORO_GOOGLE_API_URL") ?? "https://maps.googleapis.com/";

        #region Time Zones

        /// <summary>
        /// Answers at once, without a network call: the zone of the last time-zone lookup, else the
        /// device's own zone. The location is not looked at.
        /// </summary>
        public TimeZoneInfo GetTimeZone(GEOLocation location)
        {
            return _lastTimeZone ?? TimeZoneInfo.Local;
        }

        /// <summary>
        /// Asks the time-zone service for the zone of the location at the given UTC time. The
        /// callback gets null when the lookup fails; a zone that comes back is also kept for the
        /// synchronous GetTimeZone.
        /// </summary>
        public void GetTimeZone(GEOLocation location, DateTime utcTime, Action<Models.TimeZone> callbackAction)
        {
            new GoogleTimeZoneService().GetTimeZone(location, utcTime, info =>
            {
                if (info?.Status != "OK")
                {
                    callbackAction?.Invoke(null);
                    return;
                }

                _lastTimeZone = ToTimeZoneInfo(info);
                callbackAction?.Invoke(new Models.TimeZone
                {
                    TimeZoneID = info.TimeZoneID,
                    TimeZoneName = info.TimeZoneName,
                    RawOffset = info.RawOffset,
                    DSTOffset = info.DSTOffset
                });
            });
        }

        /// <summary>
        /// The system zone of the reported id; for an id the system does not know, a fixed zone
        /// with the offset reported for the time asked about.
        /// </summary>
        private static TimeZoneInfo ToTimeZoneInfo(GoogleTimeZoneInfo info)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(info.TimeZoneID);
            }
            catch (Exception)
            {
                return TimeZoneInfo.CreateCustomTimeZone(info.TimeZoneID, TimeSpan.FromSeconds(info.RawOffset + info.DSTOffset), info.TimeZoneName, info.TimeZoneName);
            }
        }

        /// <summary>
        /// The local time in the zone of a UTC time. A null zone means the device's zone.
        /// </summary>
        public DateTime GetLocalTime(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc), timeZone ?? TimeZoneInfo.Local);
        }

        /// <summary>
        /// The UTC time of a local time in the zone, whatever kind the local time is marked with.
        /// </summary>
        public DateTime GetUtcTime(TimeZoneInfo timeZone, DateTime localTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), timeZone ?? TimeZoneInfo.Local);
        }

        public bool IsToday(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return GetLocalTime(timeZone, utcTime).Date == GetLocalTime(timeZone, DateTime.UtcNow).Date;
        }

        #endregion

        #region Date Texts

        /// <summary>
        /// Only the time for a moment later today, such as "5:30 PM"; otherwise date and time, such
        /// as "2 Aug 2025 5:30 PM".
        /// </summary>
        public string FriendlyLocalDateTime(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return Format(timeZone, utcTime, IsToday(timeZone, utcTime) ? "h:mm tt" : "d MMM yyyy h:mm tt");
        }

        /// <summary>
        /// Date and time of a booking for lists, such as "Sat 2 Aug 2025 5:30 PM".
        /// </summary>
        public string FriendlyLocalBookingDateTime(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return Format(timeZone, utcTime, "ddd d MMM yyyy h:mm tt");
        }

        /// <summary>
        /// The requested pickup time, such as "Sat 2 Aug, 5:30 PM".
        /// </summary>
        public string FriendlyLocalRequestedDateTime(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return Format(timeZone, utcTime, "ddd d MMM, h:mm tt");
        }

        /// <summary>
        /// The date on the date button of the pickers, such as "Sat 2 Aug".
        /// </summary>
        public string HomeScreenDate(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return Format(timeZone, utcTime, "ddd d MMM");
        }

        /// <summary>
        /// The time on the time button of the pickers, such as "5:30 PM".
        /// </summary>
        public string HomeScreenTime(TimeZoneInfo timeZone, DateTime utcTime)
        {
            return Format(timeZone, utcTime, "h:mm tt");
        }

        private string Format(TimeZoneInfo timeZone, DateTime utcTime, string format)
        {
            return GetLocalTime(timeZone, utcTime).ToString(format, CultureInfo.CurrentCulture);
        }

        #endregion

        #region Map

        /// <summary>
        /// Centres the map on the point at the booking zoom level of the configuration, 15 when it
        /// is unset.
        /// </summary>
        public void ZoomMap(GoogleMap map, LatLng location)
        {
            var zoom = GlobalBookerModel.Instance.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? GlobalBookerModel.Instance.AppConfiguration.DefaultBookingAcceptZoomLevel : 15;
            map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(location, zoom));
        }

        /// <summary>
        /// Fits the map to the points, with 100 pixels to spare at the edges. A single point is
        /// centred as above; null points are skipped, and no points leave the map as it is.
        /// </summary>
        public void ZoomMap(GoogleMap map, List<LatLng> locations)
        {
            var points = locations?.Where(point => point != null).ToList();
            if (points == null || points.Count == 0)
                return;
            if (points.Count == 1)
            {
                ZoomMap(map, points[0]);
                return;
            }

            var builder = new LatLngBounds.Builder();
            foreach (var point in points)
            {
                builder.Include(point);
            }
            map?.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(builder.Build(), 100));
        }

        #endregion

        #region Text

        /// <summary>
        /// HTML text as styled text for a dialog message.
        /// </summary>
        public ISpanned FromHtml(string html)
        {
            return Html.FromHtml(html, FromHtmlOptions.ModeLegacy);
        }

        /// <summary>
        /// Encodes the points in Google's encoded polyline format (coordinates rounded to 1e-5
        /// degrees, each stored as the difference from the previous point).
        /// </summary>
        public string Encode(List<RouteLocation> locations)
        {
            var result = new StringBuilder();
            long lastLatitude = 0, lastLongitude = 0;
            foreach (var location in locations.Where(location => location != null))
            {
                long latitude = (long)Math.Round(location.Latitude * 1e5);
                long longitude = (long)Math.Round(location.Longitude * 1e5);
                EncodeValue(latitude - lastLatitude, result);
                EncodeValue(longitude - lastLongitude, result);
                lastLatitude = latitude;
                lastLongitude = longitude;
            }
            return result.ToString();
        }

        /// <summary>
        /// One signed value: shifted left with the sign folded into the lowest bit, then written in
        /// 5-bit chunks, lowest first, each but the last flagged with 0x20, each offset by 63.
        /// </summary>
        private static void EncodeValue(long value, StringBuilder result)
        {
            value = value < 0 ? ~(value << 1) : value << 1;
            while (value >= 0x20)
            {
                result.Append((char)((0x20 | (value & 0x1f)) + 63));
                value >>= 5;
            }
            result.Append((char)(value + 63));
        }

        #endregion
    }
}
