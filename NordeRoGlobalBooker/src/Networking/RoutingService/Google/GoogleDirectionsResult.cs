using Android.Gms.Maps.Model;
using Com.Google.Maps.Android;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace NordeRo.GlobalBooker.Networking.RoutingService.Google
{
    /// <summary>
    /// Each OnError in these models marks the error as handled. A malformed field is skipped and
    /// keeps its default (null or 0) instead of failing the whole parse.
    /// </summary>
    public class GoogleDirectionsResult
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }


        [JsonProperty(PropertyName = "routes")]
        public Routes[] Routes { get; set; }


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    public class Routes
    {
        /// <summary>
        /// The route-level line is already encoded by the service; this model does not rebuild it.
        /// </summary>
        [JsonProperty(PropertyName = "overview_polyline")]
        public RoutePolyLine PolyLine { get; set; } //To Obtail the Total Route, Multiple lat long points of the entire route


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    public class RoutePolyLine
    {
        [JsonProperty(PropertyName = "points")]
        public string Points { get; set; } //Total Route in Multiple lat long points


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    /// <summary>
    /// One leg of a route. PolyLine below joins its steps into a single encoded line.
    /// </summary>
    public class RouteLeg
    {
        string _polyline;
        [JsonProperty(PropertyName = "steps")]
        public RouteStep[] Steps { get; set; }


        [JsonProperty(PropertyName = "distance")]
        public RouteTextValue Distance { get; set; } //The total distance of this route leg, in form of text and the actual value


        [JsonProperty(PropertyName = "duration")]
        public RouteTextValue Duration { get; set; } //The total duration of this leg, in form of text and the actual value


        /// <summary>
        /// Built on first read and cached in _polyline. An empty result is also stored, but the
        /// whitespace check does not treat it as cached, so a leg without points is recomputed on
        /// each read and again yields "".
        /// </summary>
        public string PolyLine
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(_polyline)) return _polyline;
                if(Steps != null && Steps.Length > 0)
                {
                    var polyLineList = new List<RouteLocation>();
                    foreach (var step in Steps)
                    {
                        // Only the first step's start point is added; each later step begins from
                        // the previous step's end point already in the list. With two steps the
                        // order is start1, decoded1, end1, decoded2, end2.
                        if (!polyLineList.Any())
                        {
                            polyLineList.Add(step.StartLocation);
                        }

                        if (!string.IsNullOrWhiteSpace(step.EncodedLatLngs))
                        {
                            var locs = PolyUtil.Decode(step.EncodedLatLngs);
                            // Steps with no encoded points, or with a decode that returns nothing,
                            // add only their end point.
                            if(locs?.Count > 0)
                            {
                                polyLineList.AddRange(locs.Select(latLng => new RouteLocation {Latitude = latLng.Latitude, Longitude = latLng.Longitude}));
                            }
                        }

                        polyLineList.Add(step.EndLocation);
                    }
                    // The collected points are encoded again into one string for the map.
                    _polyline = polyLineList.Any() ? Utils.Utils.Instance.Encode(polyLineList) : "";
                    return _polyline;
                }
                _polyline = "";
                return _polyline;
            }
        }


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    public class RouteStep
    {
        [JsonProperty(PropertyName = "start_location")]
        public RouteLocation StartLocation { get; set; } //The starting location, but only return lat long values, hence need to get from Geo to return address


        [JsonProperty(PropertyName = "end_location")]
        public RouteLocation EndLocation { get; set; } //The ending location, but only return lat long values, hence need to get from Geo to return address


        [JsonProperty(PropertyName = "encoded_lat_lngs")]
        public string EncodedLatLngs { get; set; } //the points here is usually is not fully extenisve, hence using poly line and decode to get the rest of the points


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    public class RouteTextValue
    {
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; } //Express in the form of text


        /// <summary>
        /// Declared as int, so a non-integer value fails to parse, is handled by OnError, and stays
        /// 0.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; } //Express in numeric form


        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }

    public class RouteLocation
    {
        [JsonProperty(PropertyName = "lat")]
        public double Latitude { get; set; } //A point's latitude. Only obtainable from a Directions Request


        [JsonProperty(PropertyName = "lng")]
        public double Longitude { get; set; } //A point's longitude. Only obtainable from a Directions Request

        [OnError]
        internal void OnError(StreamingContext context, ErrorContext errorContext)
        {
            errorContext.Handled = true;
        }
    }
}
