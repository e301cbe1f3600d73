/*
 * Serves five Google Maps web service endpoints from one handler, choosing the answer by how the
 * request path ends and giving 404 for any other path. Every answer is built from the addresses
 * and coordinates in ServerStore, not from Google's own map data.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace BookingServer
{
    /// <summary>
    /// Stands in for the Google Places autocomplete and details, Geocoding (by location),
    /// Directions and Time Zone web APIs, answering in their public JSON shapes from the
    /// addresses in data.json.
    /// </summary>
    public class GoogleApi
    {
        private readonly ServerStore _store;

        public GoogleApi(ServerStore store)
        {
            _store = store;
        }

        public async Task HandleAsync(HttpContext context)
        {
            var path = context.Request.Path.Value ?? "";
            var query = context.Request.Query;
            object reply = path.EndsWith("maps/api/place/autocomplete/json") ? AutoComplete(query)
                : path.EndsWith("maps/api/place/details/json") ? Details(query)
                : path.EndsWith("maps/api/geocode/json") ? Geocode(query)
                : path.EndsWith("maps/api/directions/json") ? Directions(query)
                : path.EndsWith("maps/api/timezone/json") ? TimeZone(query)
                : null;
            Console.WriteLine($"GET {path}{context.Request.QueryString} -> {(reply == null ? "404" : "ok")}");
            if (reply == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonSerializer.Serialize(reply, BookingApi.Options));
        }

        /// <summary>
        /// Addresses whose text holds the input; with strictbounds, only those within the radius
        /// of the location.
        /// </summary>
        private object AutoComplete(IQueryCollection query)
        {
            var input = ((string)query["input"])?.Trim();
            if (string.IsNullOrEmpty(input))
            {
                return new { status = "INVALID_REQUEST", error_message = "input is missing", predictions = new object[0] };
            }
            var centre = Geo.Parse(query["location"]);
            var bounded = query.ContainsKey("strictbounds") && centre != null && double.TryParse(query["radius"], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            var predictions = _store.FindAddresses(input)
                .Where(a => !bounded || Geo.Km(a["GEOLocation"], centre) * 1000 <= double.Parse(query["radius"], CultureInfo.InvariantCulture))
                .Select(a => new
                {
                    description = (string)a["FullTextAddress"],
                    place_id = a["PlaceID"].ToJsonString(),
                    structured_formatting = new { main_text = (string)a["Place"], secondary_text = $"{a["StreetName"]}, {a["Locality1"]}" }
                }).ToList();
            return new { status = predictions.Count > 0 ? "OK" : "ZERO_RESULTS", predictions };
        }

        private object Details(IQueryCollection query)
        {
            var placeID = (string)query["placeid"] ?? (string)query["place_id"];
            var address = _store.Address(placeID);
            if (address == null)
            {
                return new { status = "NOT_FOUND" };
            }
            return new
            {
                status = "OK",
                result = new
                {
                    place_id = placeID,
                    name = (string)address["Place"],
                    formatted_address = (string)address["FullTextAddress"],
                    address_components = Components(address),
                    geometry = Geometry(address)
                }
            };
        }

        /// <summary>
        /// The address nearest latlng, within a kilometre, as the booking API's LatLongToAddress
        /// finds it.
        /// </summary>
        private object Geocode(IQueryCollection query)
        {
            var point = Geo.Parse(query["latlng"]);
            if (point == null)
            {
                return new { status = "INVALID_REQUEST", results = new object[0] };
            }
            var address = _store.NearestAddress(point);
            if (address == null)
            {
                return new { status = "ZERO_RESULTS", results = new object[0] };
            }
            return new
            {
                status = "OK",
                results = new[]
                {
                    new
                    {
                        place_id = address["PlaceID"].ToJsonString(),
                        formatted_address = (string)address["FullTextAddress"],
                        address_components = Components(address),
                        geometry = Geometry(address)
                    }
                }
            };
        }

        /// <summary>
        /// In this stub short_name always repeats long_name, whereas Google often gives an
        /// abbreviated short name, such as a two-letter country code.
        /// </summary>
        private static object Components(JsonNode address)
        {
            var components = new[]
            {
                ("Place", "premise"), ("Number", "street_number"), ("StreetName", "route"), ("Locality1", "locality"),
                ("AdminLevel2", "administrative_area_level_2"), ("AdminLevel1", "administrative_area_level_1"),
                ("Country", "country"), ("PostCode", "postal_code")
            };
            return components.Where(c => address[c.Item1] != null)
                .Select(c => new { long_name = (string)address[c.Item1], short_name = (string)address[c.Item1], types = new[] { c.Item2 } });
        }

        private static object Geometry(JsonNode address) =>
            new { location = new { lat = (double)address["GEOLocation"]["Latitude"], lng = (double)address["GEOLocation"]["Longitude"] } };

        /// <summary>
        /// One route, the straight line from origin to destination.
        /// </summary>
        private static object Directions(IQueryCollection query)
        {
            var origin = Geo.Parse(query["origin"]);
            var destination = Geo.Parse(query["destination"]);
            if (origin == null || destination == null)
            {
                return new { status = "NOT_FOUND", routes = new object[0] };
            }
            // Google's routes also carry legs with distances and durations; this stub's route has
            // only a summary and a two-point polyline.
            return new { status = "OK", routes = new[] { new { summary = "Direct", overview_polyline = new { points = Geo.Polyline(new[] { origin, destination }) } } } };
        }

        /// <summary>
        /// Europe/Dublin (with summer time from the last Sunday of March to the last Sunday of
        /// October) inside a box around Ireland and the UK, else the whole-hour zone of the longitude.
        /// </summary>
        private static object TimeZone(IQueryCollection query)
        {
            var point = Geo.Parse(query["location"]);
            if (point == null || !long.TryParse(query["timestamp"], out var timestamp))
            {
                return new { status = "INVALID_REQUEST" };
            }
            double lat = (double)point["Latitude"], lng = (double)point["Longitude"];
            // Every point in this box, Britain included, gets Europe/Dublin in this stub, whereas
            // Google gives Europe/London for Britain.
            if (lat >= 49.5 && lat <= 61 && lng >= -11 && lng <= 2)
            {
                var time = DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
                var summer = time >= LastSunday(time.Year, 3) && time < LastSunday(time.Year, 10);
                return new { status = "OK", dstOffset = summer ? 3600 : 0, rawOffset = 0, timeZoneId = "Europe/Dublin", timeZoneName = summer ? "Irish Standard Time" : "Greenwich Mean Time" };
            }
            // Outside the box the zone follows the longitude alone, not real borders: for example,
            // lng 77 gives 77/15 = 5.13, rounded to 5, so rawOffset is 18000, the id is Etc/GMT-5
            // and the name is GMT+05:00.
            var hours = (int)Math.Round(lng / 15);
            return new
            {
                status = "OK",
                dstOffset = 0,
                rawOffset = hours * 3600,
                timeZoneId = hours == 0 ? "Etc/GMT" : $"Etc/GMT{(hours > 0 ? "-" : "+")}{Math.Abs(hours)}",
                timeZoneName = $"GMT{hours:+00;-00}:00"
            };
        }

        /// <summary>
        /// 01:00 UTC on the last Sunday of the month, when European summer time starts or ends.
        /// </summary>
        private static DateTime LastSunday(int year, int month)
        {
            var day = new DateTime(year, month, DateTime.DaysInMonth(year, month), 1, 0, 0, DateTimeKind.Utc);
            return day.AddDays(-(int)day.DayOfWeek);
        }
    }
}
