// Stand-in of Xamarin's Java.Lang and Java.Util bindings: managed objects with no Java peer.
using System;
using System.Linq;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every bound Java class. Here it is a plain managed object; Handle is only a token.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        private static long _nextHandle;

        public Object()
        {
            Handle = new IntPtr(System.Threading.Interlocked.Increment(ref _nextHandle));
        }

        /// <summary>
        /// The handle and ownership are ignored and a fresh counter token is taken, where Xamarin
        /// wraps the given Java reference.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) : this()
        {
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public int Length() => _value.Length;

        public char CharAt(int index) => _value[index];

        public override string ToString() => _value;
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable()
        {
        }

        public Runnable(Action action)
        {
            _action = action;
        }

        public virtual void Run()
        {
            _action?.Invoke();
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class Boolean : Object
    {
        public Boolean(bool value)
        {
            Value = value;
        }

        public bool Value { get; }

        public bool BooleanValue() => Value;

        public static explicit operator Boolean(bool value) => new Boolean(value);
    }

    public static class Math
    {
        public static double Abs(double a) => System.Math.Abs(a);

        public static double Sqrt(double a) => System.Math.Sqrt(a);

        public static double Min(double a, double b) => System.Math.Min(a, b);

        public static double Max(double a, double b) => System.Math.Max(a, b);

        public static float Min(float a, float b) => System.Math.Min(a, b);

        public static float Max(float a, float b) => System.Math.Max(a, b);

        public static double Ceil(double a) => System.Math.Ceiling(a);

        public static double Floor(double a) => System.Math.Floor(a);

        /// <summary>
        /// Java's Math.round gives 0 for NaN and clamps out-of-range values to the long range; this
        /// cast gives no such guarantee.
        /// </summary>
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5);

        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
    }

    public static class Character
    {
        public static int CodePointAt(string text, int index) => char.ConvertToUtf32(text, index);

        public static char[] ToChars(int codePoint) => char.ConvertFromUtf32(codePoint).ToCharArray();
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country = "")
        {
            Language = language;
            Country = country;
        }

        /// <summary>
        /// Fixed to en_IE unless set, where Java takes the default from the system.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("en", "IE");

        public static Locale English => new Locale("en");

        public string Language { get; }

        public string Country { get; }

        public string DisplayCountry => string.IsNullOrEmpty(Country) ? string.Empty : new System.Globalization.RegionInfo(Country).EnglishName;

        /// <summary>
        /// The argument is ignored and the English name always returned, where Java names the
        /// country in that locale's language.
        /// </summary>
        public string GetDisplayCountry(Locale locale) => DisplayCountry;

        public static Locale[] GetAvailableLocales() => System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures)
            .Where(c => c.Name.Contains('-'))
            .Select(c => new Locale(c.TwoLetterISOLanguageName, c.Name.Substring(c.Name.LastIndexOf('-') + 1)))
            .ToArray();

        public static string[] GetISOCountries()
        {
            var countries = new System.Collections.Generic.SortedSet<string>();
            foreach (var culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
            {
                try
                {
                    var region = new System.Globalization.RegionInfo(culture.Name);
                    if (region.TwoLetterISORegionName.Length == 2)
                        countries.Add(region.TwoLetterISORegionName);
                }
                catch (ArgumentException)
                {
                }
            }
            var result = new string[countries.Count];
            countries.CopyTo(result);
            return result;
        }

        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }
}
