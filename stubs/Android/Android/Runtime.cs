// Stand-in of Xamarin's Android.Runtime: the attributes and peer types the app names.
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }

        public bool Conditional { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class Extensions
    {
        /// <summary>
        /// With no Java peers a cast is a plain managed cast.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject
        {
            return instance as T;
        }
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Resource ids are fixed at build time here, so there is nothing to update.
    /// </summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Org.Json
{
    /// <summary>
    /// A JSON object as Android's org.json exposes it.
    /// </summary>
    public class JSONObject : Java.Lang.Object
    {
        private readonly Newtonsoft.Json.Linq.JObject _json;

        public JSONObject()
        {
            _json = new Newtonsoft.Json.Linq.JObject();
        }

        public JSONObject(string json)
        {
            _json = Newtonsoft.Json.Linq.JObject.Parse(json);
        }

        public JSONObject Put(string name, string value)
        {
            _json[name] = value;
            return this;
        }

        public bool Has(string name) => _json.ContainsKey(name);

        public string OptString(string name, string fallback) => _json.TryGetValue(name, out var value) && value.Type != Newtonsoft.Json.Linq.JTokenType.Null ? value.ToString() : fallback;

        public string GetString(string name) => _json[name]?.ToString() ?? throw new Exception("No value for " + name);

        public override string ToString() => _json.ToString(Newtonsoft.Json.Formatting.None);
    }
}
