/*
 * Computes map values on {Latitude, Longitude} nodes: the haversine distance on a sphere of radius
 * 6371 km, a taxi time of two minutes per kilometre (rounded, never under one), a ray-casting test
 * for whether a point lies in a polygon, parsing of "lat,lng" text in the invariant culture, and
 * an encoded polyline of points rounded to five decimals and delta-coded against the previous
 * point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// Map maths on {Latitude, Longitude} nodes.
    /// </summary>
    public static class Geo
    {
        /// <summary>
        /// Great-circle distance in kilometres.
        /// </summary>
        public static double Km(JsonNode from, JsonNode to)
        {
            double Rad(JsonNode point, string name) => (double)point[name] * Math.PI / 180;
            var dLat = Rad(to, "Latitude") - Rad(from, "Latitude");
            var dLng = Rad(to, "Longitude") - Rad(from, "Longitude");
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Rad(from, "Latitude")) * Math.Cos(Rad(to, "Latitude")) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// Minutes a taxi needs for the distance at 30 km/h in town, at least one.
        /// </summary>
        public static double Minutes(double km) => Math.Max(1, Math.Round(km * 2));

        /// <summary>
        /// Whether the point lies inside the polygon (ray casting).
        /// </summary>
        public static bool Inside(JsonNode polygon, JsonNode point)
        {
            var corners = polygon.AsArray();
            double lat = (double)point["Latitude"], lng = (double)point["Longitude"];
            var inside = false;
            for (int i = 0, j = corners.Count - 1; i < corners.Count; j = i++)
            {
                double latI = (double)corners[i]["Latitude"], lngI = (double)corners[i]["Longitude"];
                double latJ = (double)corners[j]["Latitude"], lngJ = (double)corners[j]["Longitude"];
                if ((latI > lat) != (latJ > lat) && lng < (lngJ - lngI) * (lat - latI) / (latJ - latI) + lngI)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// A point of the form "lat,lng", or null.
        /// </summary>
        public static JsonObject Parse(string text)
        {
            var parts = (text ?? "").Split(',');
            if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
            {
                return null;
            }
            return new JsonObject { ["Latitude"] = lat, ["Longitude"] = lng };
        }

        /// <summary>
        /// The points in the encoded polyline format of the Google map APIs.
        /// </summary>
        public static string Polyline(IEnumerable<JsonNode> points)
        {
            var text = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            foreach (var point in points)
            {
                long lat = (long)Math.Round((double)point["Latitude"] * 1e5), lng = (long)Math.Round((double)point["Longitude"] * 1e5);
                foreach (var delta in new[] { lat - lastLat, lng - lastLng })
                {
                    var value = delta < 0 ? ~(delta << 1) : delta << 1;
                    while (value >= 0x20)
                    {
                        text.Append((char)((0x20 | (value & 0x1f)) + 63));
                        value >>= 5;
                    }
                    text.Append((char)(value + 63));
                }
                lastLat = lat;
                lastLng = lng;
            }
            return text.ToString();
        }
    }
}
