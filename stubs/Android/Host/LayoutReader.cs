// Builds views from the app's layout XML and menus from its menu XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Host
{
    /// <summary>
    /// The attributes of one layout element, by local name whatever their namespace.
    /// </summary>
    internal sealed class LayoutAttributes : Java.Lang.Object, IAttributeSet
    {
        private readonly XElement _element;

        public LayoutAttributes(XElement element)
        {
            _element = element;
        }

        public int AttributeCount => _element.Attributes().Count();

        public string Get(string name) => (string)_element.Attributes().FirstOrDefault(a => a.Name.LocalName == name && !a.IsNamespaceDeclaration);

        /// <summary>
        /// The namespace URI is ignored, so any attribute with that local name matches, unlike
        /// Android's AttributeSet, which matches the namespace too.
        /// </summary>
        public string GetAttributeValue(string namespaceUri, string name) => Get(name);
    }

    /// <summary>
    /// Where a layout's &lt;fragment&gt; elements go: the activity's or the parent fragment's manager.
    /// </summary>
    internal interface IFragmentInflationHost
    {
        View InflateFragment(string className, int containerId, ViewGroup container);
    }

    internal static class LayoutReader
    {
        private static readonly string[] WidgetNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        public static View Inflate(Context context, int layoutId, IFragmentInflationHost fragments = null)
        {
            var root = XDocument.Load(Device.Resources.File("Layout", layoutId)).Root;
            return Create(context, root, fragments);
        }

        private static View Create(Context context, XElement element, IFragmentInflationHost fragments)
        {
            var attrs = new LayoutAttributes(element);
            if (element.Name.LocalName == "include")
            {
                // Only the id carries over from the include tag; Android also lets its layout_*
                // attributes override the included root's.
                var included = Inflate(context, Device.Resources.Id("Layout", attrs.Get("layout").Substring(8)).Value, fragments);
                if (attrs.Get("id") != null)
                    included.Id = IdOf(attrs.Get("id"));
                return included;
            }
            if (element.Name.LocalName == "fragment")
            {
                // The fragment's view goes into a new FrameLayout holding the tag's id, where
                // Android puts the fragment's own view in the tag's place.
                var container = new Android.Widget.FrameLayout(context) { Id = IdOf(attrs.Get("id")) };
                fragments?.InflateFragment(attrs.Get("name") ?? attrs.Get("class"), container.Id, container);
                return container;
            }
            var type = TypeOf(element.Name.LocalName);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
                ? Activator.CreateInstance(type, context, attrs)
                : Activator.CreateInstance(type, context));
            if (attrs.Get("id") != null)
                view.Id = IdOf(attrs.Get("id"));
            view.ApplyAttributes(attrs);
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                    group.AddView(Create(context, child, fragments));
            }
            view.FinishInflate();
            return view;
        }

        private static int IdOf(string value)
        {
            int slash = value.IndexOf('/');
            var name = value.Substring(slash + 1);
            return value.StartsWith("@android:") ? Device.Resources.IdFor("android:" + name) : Device.Resources.IdFor(name);
        }

        /// <summary>
        /// A framework widget by simple name, a support widget by its Java name (package segments
        /// capitalised give the C# namespace), or an app view by its C# full name.
        /// </summary>
        private static Type TypeOf(string name)
        {
            lock (Types)
            {
                if (Types.TryGetValue(name, out var known))
                    return known;
                var candidates = name.Contains('.')
                    ? new[] { name, string.Join(".", name.Split('.').Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1))) }
                    : WidgetNamespaces.Select(ns => ns + "." + name).ToArray();
                var type = Device.FindType(candidates, typeof(View))
                    ?? throw new InvalidOperationException("Binary XML: Error inflating class " + name);
                Types[name] = type;
                return type;
            }
        }

        public static void InflateMenu(int menuId, Menu menu)
        {
            var root = XDocument.Load(Device.Resources.File("Menu", menuId)).Root;
            // Items inside submenus land in this one menu, where Android builds a submenu.
            foreach (var item in root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var attrs = new LayoutAttributes(item);
                var title = attrs.Get("title");
                var added = (MenuItem)menu.Add(0, IdOf(attrs.Get("id")), 0, title == null ? null : Device.Resources.ResolveText(title));
                if (attrs.Get("visible") == "false")
                    added.SetVisible(false);
            }
        }
    }
}
