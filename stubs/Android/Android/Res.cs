// Stand-in of Android.Content.Res and the framework's Android.Resource ids.
using System;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android
{
    /// <summary>
    /// Framework resource ids the app names; their names are how the screen text shows them.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
            public const int Message = 16908299;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Title = 16908310;
            public const int Content = 16908290;
        }

        public sealed class Attribute
        {
            public const int StateChecked = 16842912;
        }

        public sealed class Color
        {
            public const int DarkerGray = 17170432;
            public const int HoloRedDark = 17170455;
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => Device.Resources.GetString(id);

        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(Device.Resources.GetColor(id));

        public int GetColor(int id, Theme theme) => Device.Resources.GetColor(id);

        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));

        /// <summary>
        /// Any id gives a transparent ColorDrawable here, where Android loads that drawable and
        /// throws Resources.NotFoundException for an unknown id.
        /// </summary>
        public Drawable GetDrawable(int id) => new ColorDrawable(Android.Graphics.Color.Transparent);

        public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        /// <summary>
        /// Always 0 in this stub, whereas Android returns the dimension resource scaled to the
        /// display.
        /// </summary>
        public float GetDimension(int id) => 0;

        public class Theme : Java.Lang.Object
        {
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale => Java.Util.Locale.Default;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            DefaultColor = colors.Length > 0 ? colors[0] : 0;
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new int[0][], new[] { color.ToArgb() });
    }

    /// <summary>
    /// Attribute values of a custom view: those written in its layout element, else the caller's
    /// default.
    /// </summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet _set;
        private readonly int[] _attrs;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _set = set;
            _attrs = attrs;
        }

        private string Value(int index) => _set == null ? null : Device.Resources.StyleableValue(_set, _attrs, index);

        public int GetColor(int index, int defValue)
        {
            var value = Value(index);
            return value == null ? defValue : Device.Resources.ResolveColor(value);
        }

        public Android.Graphics.Color GetColor(int index, Android.Graphics.Color defValue) => new Android.Graphics.Color(GetColor(index, defValue.ToArgb()));

        public string GetString(int index) => Value(index) is string value ? Device.Resources.ResolveText(value) : null;

        public bool GetBoolean(int index, bool defValue) => bool.TryParse(Value(index), out var value) ? value : defValue;

        public int GetInt(int index, int defValue) => int.TryParse(Value(index), out var value) ? value : defValue;

        /// <summary>
        /// Ignores the layout value and always returns defValue, unlike Android, which reads the
        /// dimension from the attributes.
        /// </summary>
        public float GetDimension(int index, float defValue) => defValue;

        public void Recycle()
        {
        }
    }
}
