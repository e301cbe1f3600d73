// The host's resource table: ids and names from the app's RenroRo.Resource class, strings and
// colours from Resources/values, the manifest's package and version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Util;

namespace Android.Host
{
    internal sealed class ResourceTable
    {
        private readonly Type _resource;
        private readonly Dictionary<string, Dictionary<int, string>> _names = new Dictionary<string, Dictionary<int, string>>();
        private readonly Dictionary<string, Dictionary<string, int>> _ids = new Dictionary<string, Dictionary<string, int>>();
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private readonly Dictionary<string, int> _colors = new Dictionary<string, int>();

        public ResourceTable(Assembly appAssembly, string directory)
        {
            Directory = directory;
            _resource = appAssembly.GetTypes().First(t => t.Name == "Resource" && t.IsClass && t.DeclaringType == null && t.GetNestedType("Layout") != null);
            foreach (var kind in _resource.GetNestedTypes())
            {
                var names = _names[kind.Name] = new Dictionary<int, string>();
                var ids = _ids[kind.Name] = new Dictionary<string, int>();
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)field.GetValue(null);
                    names.TryAdd(value, field.Name);
                    ids[field.Name] = value;
                }
            }
            foreach (var field in typeof(Android.Resource.Id).GetFields())
                _names["Id"].TryAdd((int)field.GetValue(null), "android:" + char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1));
            var values = Path.Combine(directory, "values");
            if (System.IO.File.Exists(Path.Combine(values, "strings.xml")))
            {
                foreach (var element in XDocument.Load(Path.Combine(values, "strings.xml")).Root.Elements("string"))
                    _strings[(string)element.Attribute("name")] = Unescape(element.Value);
            }
            if (System.IO.File.Exists(Path.Combine(values, "colors.xml")))
            {
                foreach (var element in XDocument.Load(Path.Combine(values, "colors.xml")).Root.Elements("color"))
                    _colors[(string)element.Attribute("name")] = Android.Graphics.Color.ParseColor(element.Value.Trim());
            }
        }

        public string Directory { get; }

        public string Name(string kind, int id) => _names.TryGetValue(kind, out var names) && names.TryGetValue(id, out var name) ? name : null;

        public int? Id(string kind, string name) => _ids.TryGetValue(kind, out var ids) && ids.TryGetValue(name, out var id) ? id : (int?)null;

        public string IdName(int id) => Name("Id", id);

        /// <summary>
        /// The id of a layout's "@+id/name"; a name the designer lacks gets a new id.
        /// </summary>
        public int IdFor(string name)
        {
            if (name.StartsWith("android:"))
                return _names["Id"].First(n => n.Value == name).Key;
            var id = Id("Id", name);
            if (id != null)
                return id.Value;
            // A name absent from the Resource class gets a fresh id on first use, where Android
            // fixes every id when the app is built.
            int newId = Device.NextViewId();
            _ids["Id"][name] = newId;
            _names["Id"][newId] = name;
            return newId;
        }

        public string GetString(int id)
        {
            var name = Name("String", id) ?? throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            return _strings.TryGetValue(name, out var value) ? value : throw new Android.Content.Res.Resources.NotFoundException("String resource " + name);
        }

        public int GetColor(int id)
        {
            if (id == Android.Resource.Color.DarkerGray)
                return Android.Graphics.Color.DarkerGray;
            if (id == Android.Resource.Color.HoloRedDark)
                return Android.Graphics.Color.HoloRedDark;
            var name = Name("Color", id);
            return name != null && _colors.TryGetValue(name, out var value) ? value : throw new Android.Content.Res.Resources.NotFoundException("Color resource ID #0x" + id.ToString("x"));
        }

        public string File(string kind, int id) => Path.Combine(Directory, kind.ToLowerInvariant(), (Name(kind, id) ?? throw new Android.Content.Res.Resources.NotFoundException(kind + " resource ID #0x" + id.ToString("x"))) + ".xml");

        public string ResolveText(string value)
        {
            if (value.StartsWith("@string/"))
                return _strings.TryGetValue(value.Substring(8), out var text) ? text : throw new Android.Content.Res.Resources.NotFoundException(value);
            return Unescape(value);
        }

        /// <summary>
        /// A colour name missing from colors.xml throws KeyNotFoundException here, not the
        /// Resources.NotFoundException Android's resource lookups give.
        /// </summary>
        public int ResolveColor(string value) => value.StartsWith("@color/") ? _colors[value.Substring(7)] : Android.Graphics.Color.ParseColor(value);

        /// <summary>
        /// The value a custom view's layout element gives the index-th attribute of a styleable.
        /// </summary>
        public string StyleableValue(IAttributeSet set, int[] attrs, int index)
        {
            if (index < 0 || index >= attrs.Length)
                return null;
            var name = Name("Attribute", attrs[index]);
            return name == null ? null : (set as LayoutAttributes)?.Get(name);
        }

        private static string Unescape(string value) => value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Replace("\\@", "@");
    }

    internal sealed class ManifestInfo
    {
        public ManifestInfo(string path)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var root = System.IO.File.Exists(path) ? XDocument.Load(path).Root : new XElement("manifest");
            PackageName = (string)root.Attribute("package");
            VersionName = (string)root.Attribute(android + "versionName");
            VersionCode = int.TryParse((string)root.Attribute(android + "versionCode"), out var code) ? code : 0;
        }

        public string PackageName { get; }

        public string VersionName { get; }

        public int VersionCode { get; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        /// <summary>
        /// Derives straight from System.Exception, whereas Xamarin's Resources.NotFoundException is
        /// a Java.Lang.Exception through its runtime-exception bases, so catching
        /// Java.Lang.Exception misses it here.
        /// </summary>
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
