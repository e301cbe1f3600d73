// Stand-in of Android.Util, Android.Net, Android.Locations, Android.Preferences, Android.Telephony
// and Android.Animation: what the app calls, with real values where it relies on them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeValue(string namespaceUri, string name);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These are fixed values for a 1080 by 1920 screen at density 3, whereas Android reports
        /// the real display.
        /// </summary>
        public int WidthPixels { get; } = 1080;

        public int HeightPixels { get; } = 1920;

        public float Density { get; } = 3;

        public float ScaledDensity { get; } = 3;
    }

    public static class TypedValue
    {
        /// <summary>
        /// Sp is scaled by Density, where Android uses ScaledDensity; both are 3 here, so the
        /// results agree.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

    public static class Log
    {
        public static int Debug(string tag, string msg, params object[] args) => Write("D", tag, msg, args);

        public static int Info(string tag, string msg, params object[] args) => Write("I", tag, msg, args);

        public static int Warn(string tag, string msg, params object[] args) => Write("W", tag, msg, args);

        public static int Error(string tag, string msg, params object[] args) => Write("E", tag, msg, args);

        private static int Write(string level, string tag, string msg, object[] args)
        {
            var line = args?.Length > 0 ? string.Format(msg, args) : msg;
            Device.Log($"{level}/{tag}: {line}");
            // Returns the character count of the line, not the byte count that Android's Log
            // returns.
            return line.Length;
        }
    }

    public static class Patterns
    {
        /// <summary>
        /// Android's e-mail address pattern.
        /// </summary>
        public static readonly Java.Util.Regex.Pattern EmailAddress = new Java.Util.Regex.Pattern(
            "[a-zA-Z0-9+._%\\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+");
    }
}

namespace Java.Util.Regex
{
    public class Pattern : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _whole;

        public Pattern(string pattern)
        {
            _whole = new System.Text.RegularExpressions.Regex("^(?:" + pattern + ")$");
        }

        public Matcher Matcher(string input) => new Matcher(_whole, input ?? string.Empty);

        public Matcher Matcher(Java.Lang.ICharSequence input) => Matcher(input?.ToString());
    }

    public class Matcher : Java.Lang.Object
    {
        private readonly System.Text.RegularExpressions.Regex _whole;
        private readonly string _input;

        internal Matcher(System.Text.RegularExpressions.Regex whole, string input)
        {
            _whole = whole;
            _input = input;
        }

        /// <summary>
        /// True when the whole input matches, as Java's Matcher.matches().
        /// </summary>
        public bool Matches() => _whole.IsMatch(_input);
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            _uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => _uri.Contains(':') ? _uri.Substring(0, _uri.IndexOf(':')) : null;

        public string Host => System.Uri.TryCreate(_uri, UriKind.Absolute, out var uri) ? uri.Host : null;

        public string GetQueryParameter(string key) => System.Uri.TryCreate(_uri, UriKind.Absolute, out var uri)
            ? System.Web.HttpUtility.ParseQueryString(uri.Query).Get(key)
            : null;

        public override string ToString() => _uri;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>
        /// Never null and always connected here, whereas Android gives null when there is no active
        /// network.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public float Bearing { get; set; }

        public float Speed { get; set; }

        public double Altitude { get; set; }

        public long Time { get; set; }

        /// <summary>
        /// Derived from Accuracy being above 0, whereas Android sets the flag whenever an accuracy
        /// is set, even 0.
        /// </summary>
        public bool HasAccuracy => Accuracy > 0;

        public float DistanceTo(Location dest)
        {
            const double radius = 6371009;
            double dLat = (dest.Latitude - Latitude) * Math.PI / 180, dLon = (dest.Longitude - Longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Latitude * Math.PI / 180) * Math.Cos(dest.Latitude * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Haversine distance on a sphere of mean radius 6371009 m; Android computes it on the
            // WGS84 ellipsoid, so results can differ slightly.
            return (float)(radius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
    }

    public class Address : Java.Lang.Object
    {
        private readonly Dictionary<int, string> _lines = new Dictionary<int, string>();

        public Address(Java.Util.Locale locale)
        {
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string FeatureName { get; set; }

        public string Thoroughfare { get; set; }

        public string SubThoroughfare { get; set; }

        public string Locality { get; set; }

        public string SubLocality { get; set; }

        public string AdminArea { get; set; }

        public string SubAdminArea { get; set; }

        public string PostalCode { get; set; }

        public string CountryName { get; set; }

        public int MaxAddressLineIndex => _lines.Count == 0 ? -1 : _lines.Keys.Max();

        public string GetAddressLine(int index) => _lines.TryGetValue(index, out var line) ? line : null;

        public void SetAddressLine(int index, string line) => _lines[index] = line;
    }

    /// <summary>
    /// The device geocoder asks Google's geocoding web API, as it does on a phone, at the base
    /// address the setting RENRORO_GOOGLE_API_URL names.
    /// </summary>
    public class Geocoder : Java.Lang.Object
    {
        private static readonly HttpClient Client = new HttpClient();

        public Geocoder(Context context)
        {
        }

        public async Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults)
        {
            var url = string.Format(CultureInfo.InvariantCulture, "{0}maps/api/geocode/json?latlng={1},{2}",
                Environment.GetEnvironmentVariable("RENRORO_GOOGLE_API_URL") ?? "https://maps.googleapis.com/", latitude, longitude);
            using (var reply = JsonDocument.Parse(await Client.GetStringAsync(url)))
            {
                return reply.RootElement.GetProperty("results").EnumerateArray().Take(maxResults).Select(ToAddress).ToList();
            }
        }

        private static Address ToAddress(JsonElement result)
        {
            var address = new Address(Java.Util.Locale.Default);
            address.SetAddressLine(0, result.GetProperty("formatted_address").GetString());
            var location = result.GetProperty("geometry").GetProperty("location");
            address.Latitude = location.GetProperty("lat").GetDouble();
            address.Longitude = location.GetProperty("lng").GetDouble();
            foreach (var component in result.GetProperty("address_components").EnumerateArray())
            {
                var name = component.GetProperty("long_name").GetString();
                var types = component.GetProperty("types").EnumerateArray().Select(type => type.GetString()).ToList();
                if (types.Contains("premise") || types.Contains("point_of_interest")) address.FeatureName = name;
                else if (types.Contains("street_number")) address.SubThoroughfare = name;
                else if (types.Contains("route")) address.Thoroughfare = name;
                else if (types.Contains("locality")) address.Locality = name;
                else if (types.Contains("sublocality")) address.SubLocality = name;
                else if (types.Contains("administrative_area_level_1")) address.AdminArea = name;
                else if (types.Contains("administrative_area_level_2")) address.SubAdminArea = name;
                else if (types.Contains("postal_code")) address.PostalCode = name;
                else if (types.Contains("country")) address.CountryName = name;
            }
            return address;
        }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        /// <summary>
        /// Every provider counts as enabled.
        /// </summary>
        public bool IsProviderEnabled(string provider) => true;
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>
        /// Both country codes are fixed to ie, whatever the network or SIM.
        /// </summary>
        public string NetworkCountryIso => "ie";

        public string SimCountryIso => "ie";
    }

    public static class PhoneNumberUtils
    {
        public static bool IsGlobalPhoneNumber(string phoneNumber) => phoneNumber != null && Regex.IsMatch(phoneNumber, "^[\\+]?[0-9\\-\\s\\(\\)\\.]+$");

        /// <summary>
        /// Returns the number unchanged, whereas Android formats it for the country.
        /// </summary>
        public static string FormatNumber(string phoneNumber, string defaultCountryIso) => phoneNumber;
    }
}

namespace Android.Animation
{
    public class Animator : Java.Lang.Object
    {
        public long Duration { get; set; }

        public virtual void Start()
        {
        }

        public virtual void Cancel()
        {
        }
    }

    public class ValueAnimator : Animator
    {
        /// <summary>
        /// The values are ignored, and Start and Cancel on Animator do nothing, so no update ever
        /// runs.
        /// </summary>
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator();

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator();
    }
}
