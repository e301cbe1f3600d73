// Stand-in of Android.Content: contexts, intents, preferences kept in a file, package information,
// the phone's contacts (with Android.Database's cursor and Android.Provider's contact names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.Runtime;
using Newtonsoft.Json;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string LayoutInflaterService = "layout_inflater";

        public Context()
        {
        }

        public Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual Resources Resources => Resources.Instance;

        public virtual Context ApplicationContext => Device.Application;

        public virtual string PackageName => Device.Manifest.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => new ContentResolver();

        public virtual Resources.Theme Theme => new Resources.Theme();

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual Java.Lang.Object GetSystemService(string name) => Device.GetSystemService(this, name);

        public virtual void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual Permission CheckSelfPermission(string permission) => Device.IsGranted(permission) ? Permission.Granted : Permission.Denied;

        public TypedArray ObtainStyledAttributes(Util.IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        /// <summary>
        /// Here defStyleAttr and defStyleRes are ignored, so no theme or style defaults fill the
        /// array. Android falls back to them for attributes the set lacks.
        /// </summary>
        public TypedArray ObtainStyledAttributes(Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(Resources.GetColor(id));

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Dismiss();

        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        ClearTask = 0x8000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context is ignored, and Component holds the activity type itself. In Xamarin.Android
        /// this constructor builds a ComponentName from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The activity class this intent names, or null for an action intent.
        /// </summary>
        public Type Component { get; set; }

        public Android.OS.Bundle Extras { get; } = new Android.OS.Bundle();

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            Extras.PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras.PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            Extras.Put(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);

        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);

        public bool HasExtra(string name) => Extras.ContainsKey(name);

        public Java.Lang.Object GetParcelableExtra(string name) => Extras.Get(name) as Java.Lang.Object;

        /// <summary>
        /// Returns the target unchanged, while Android wraps it in a new chooser intent that
        /// carries the title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;

        /// <summary>
        /// Gives a ComponentName whenever a component or an action is set, without matching
        /// installed activities. Android gives null when no activity can handle the intent.
        /// </summary>
        public ComponentName ResolveActivity(PackageManager packageManager) => Component != null || Action != null ? new ComponentName() : null;

        public override string ToString() => (Action ?? Component?.Name) + (Data != null ? " " + Data : string.Empty);
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataHost { get; set; }

        public string DataPathPrefix { get; set; }

        public bool AutoVerify { get; set; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        bool Contains(string key);

        string GetString(string key, string defValue);

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor Remove(string key);

        ISharedPreferencesEditor Clear();

        bool Commit();

        void Apply();
    }

    /// <summary>
    /// Preferences kept as JSON in the app's data folder, one file per preferences name.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Open_ = new Dictionary<string, SharedPreferences>();
        private readonly string _path;
        private readonly Dictionary<string, object> _values;

        private SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) ?? new Dictionary<string, object>()
                : new Dictionary<string, object>();
        }

        public static SharedPreferences Open(string name)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "shared_prefs", name + ".json");
            lock (Open_)
            {
                if (!Open_.TryGetValue(path, out var preferences))
                    Open_[path] = preferences = new SharedPreferences(path);
                return preferences;
            }
        }

        public bool Contains(string key)
        {
            lock (_values)
                return _values.ContainsKey(key);
        }

        private T Get<T>(string key, T defValue)
        {
            // Stored values are converted to the requested type, so a string "5" can be read with
            // GetInt. Ints reloaded from the JSON file come back as long and are turned back into
            // int the same way. Android throws ClassCastException on a type mismatch instead.
            lock (_values)
                return _values.TryGetValue(key, out var value) && value != null ? (T)Convert.ChangeType(value, typeof(T)) : defValue;
        }

        public string GetString(string key, string defValue) => Get(key, defValue);

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public int GetInt(string key, int defValue) => Get(key, defValue);

        public long GetLong(string key, long defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly List<Action<Dictionary<string, object>>> _changes = new List<Action<Dictionary<string, object>>>();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            private ISharedPreferencesEditor Change(Action<Dictionary<string, object>> change)
            {
                _changes.Add(change);
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Change(v => v[key] = value);

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Change(v => v[key] = value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Change(v => v[key] = value);

            public ISharedPreferencesEditor PutLong(string key, long value) => Change(v => v[key] = value);

            public ISharedPreferencesEditor Remove(string key) => Change(v => v.Remove(key));

            /// <summary>
            /// Changes run in call order, so puts made before Clear on the same editor are lost.
            /// Android always runs clear first at commit, whatever the order of the calls.
            /// </summary>
            public ISharedPreferencesEditor Clear() => Change(v => v.Clear());

            /// <summary>
            /// The whole map is written at once and true is returned. A failed write throws here,
            /// where Android's Commit returns false.
            /// </summary>
            public bool Commit()
            {
                lock (_owner._values)
                {
                    _changes.ForEach(change => change(_owner._values));
                    Directory.CreateDirectory(Path.GetDirectoryName(_owner._path));
                    File.WriteAllText(_owner._path, JsonConvert.SerializeObject(_owner._values));
                }
                return true;
            }

            /// <summary>
            /// Writes to disk synchronously on the calling thread, unlike Android's Apply, which
            /// writes in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }

        public long LongVersionCode => VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, (int)flags);

        /// <summary>
        /// The package name and flags are ignored, and this app's manifest comes back for any name.
        /// Android throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo
        {
            PackageName = Device.Manifest.PackageName,
            VersionName = Device.Manifest.VersionName,
            VersionCode = Device.Manifest.VersionCode,
        };

        public const string FeatureTelephony = "android.hardware.telephony";
        public const string FeatureCamera = "android.hardware.camera";

        /// <summary>
        /// The host has no camera; it can place calls (they open as intents).
        /// </summary>
        public bool HasSystemFeature(string name) => name != FeatureCamera;
    }
}

namespace Android.Content
{
    /// <summary>
    /// Answers queries on the phone's contacts from Device.Contacts; any other content is empty.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var columns = new[] { Android.Provider.ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId, Android.Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName, Android.Provider.ContactsContract.CommonDataKinds.Phone.Number };
            // Only the phone-numbers URI has rows. Projection, selection and sort order are
            // ignored, so all three columns are always present. Each contact id is the contact's
            // position counting from 1.
            var rows = uri?.ToString() == Android.Provider.ContactsContract.CommonDataKinds.Phone.ContentUri.ToString()
                ? Device.Contacts.Select((contact, index) => new[] { (index + 1).ToString(), contact.Key, contact.Value }).ToList()
                : new List<string[]>();
            return new Android.Database.ListCursor(columns, rows);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToNext();

        int GetColumnIndex(string columnName);

        string GetString(int columnIndex);

        void Close();
    }

    internal sealed class ListCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly List<string[]> _rows;
        private int _position = -1;

        public ListCursor(string[] columns, List<string[]> rows)
        {
            _columns = columns;
            _rows = rows;
        }

        public bool MoveToNext() => ++_position < _rows.Count;

        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

        public string GetString(int columnIndex) => _rows[_position][columnIndex];

        public void Close()
        {
        }
    }
}

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class Contacts
        {
            public static class InterfaceConsts
            {
                public const string DisplayName = "display_name";
            }
        }

        public static class CommonDataKinds
        {
            public static class Phone
            {
                public const string Number = "data1";

                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");

                public static class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                }
            }
        }
    }
}
