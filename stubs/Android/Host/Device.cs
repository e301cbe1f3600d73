// The host runtime: does Android's part for the app on this machine (activity stack, lifecycle,
// permissions, dialogs, toasts, system services, location), all on the one UI thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Host
{
    public static class Device
    {
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> Dialogs = new List<Dialog>();
        private static readonly HashSet<string> Granted = new HashSet<string>();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>();
        private static int _nextViewId = 0x00ff0000;
        private static int _httpInFlight;

        internal static ResourceTable Resources { get; private set; }

        internal static ManifestInfo Manifest { get; private set; }

        public static Application Application { get; private set; }

        public static Assembly AppAssembly { get; private set; }

        /// <summary>
        /// Toasts and snackbars shown since the screen was last read.
        /// </summary>
        public static List<string> Toasts { get; } = new List<string>();

        /// <summary>
        /// Intents for other apps (browser, dialer, mail) the app has started.
        /// </summary>
        public static List<string> OpenedIntents { get; } = new List<string>();

        /// <summary>
        /// Unhandled exceptions on the UI thread; on a phone each would have ended the app.
        /// </summary>
        public static List<Exception> Crashes { get; } = new List<Exception>();

        /// <summary>
        /// When set, permission requests are refused.
        /// </summary>
        public static bool DenyPermissions { get; set; }

        /// <summary>
        /// The phone's contacts, as name and mobile number; none unless the host or a test adds them.
        /// </summary>
        public static List<KeyValuePair<string, string>> Contacts { get; } = new List<KeyValuePair<string, string>>();

        public static bool Verbose { get; set; }

        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (Stack)
                    return Stack.ToList();
            }
        }

        public static Activity TopActivity
        {
            get
            {
                lock (Stack)
                    return Stack.LastOrDefault();
            }
        }

        internal static IReadOnlyList<Dialog> OpenDialogs
        {
            get
            {
                lock (Dialogs)
                    return Dialogs.ToList();
            }
        }

        /// <summary>
        /// Starts the UI thread and reads the app's resources; resourcesDir holds
        /// AndroidManifest.xml, layout/, menu/ and values/.
        /// </summary>
        public static void Boot(Assembly appAssembly, string resourcesDir)
        {
            AppAssembly = appAssembly;
            Resources = new ResourceTable(appAssembly, resourcesDir);
            Manifest = new ManifestInfo(Path.Combine(resourcesDir, "AndroidManifest.xml"));
            if (Looper.MainLooper == null)
                Looper.StartMain();
            Looper.Crashed += ex =>
            {
                lock (Crashes)
                    Crashes.Add(ex);
            };
            DiagnosticListener.AllListeners.Subscribe(new HttpObserver());
        }

        /// <summary>
        /// Creates the [Application] class, runs its OnCreate, then starts the MainLauncher activity.
        /// </summary>
        public static void Launch()
        {
            var types = AppAssembly.GetTypes();
            var applicationType = types.First(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            Run(() =>
            {
                Application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
                Application.OnCreate();
                StartActivity(Application, new Intent(Application, Launcher), -1);
            });
        }

        /// <summary>
        /// The app's MainLauncher activity.
        /// </summary>
        private static Type Launcher => AppAssembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>
        /// A class named in a layout, by its name without regard to case: in the stand-in, the app,
        /// or any other loaded assembly; null when none has it.
        /// </summary>
        internal static Type FindType(IEnumerable<string> names, Type baseType) =>
            new[] { typeof(Device).Assembly, AppAssembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct()
                .SelectMany(a => names.Select(n => a.GetType(n, false, true)))
                .FirstOrDefault(t => t != null && baseType.IsAssignableFrom(t));

        /// <summary>
        /// The user closes every screen and opens the app again from the launcher; the process
        /// (and what the app keeps in memory) stays.
        /// </summary>
        public static void Restart()
        {
            FinishAll();
            WaitIdle();
            Run(() => StartActivity(Application, new Intent(Application, Launcher), -1));
            WaitIdle();
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void Run(Action action) => Looper.MainLooper.Invoke(action);

        public static T Run<T>(Func<T> func)
        {
            T result = default;
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Waits until no web request is in flight and nothing on the UI thread is due soon.
        /// </summary>
        public static bool WaitIdle(int timeoutMillis = 10000)
        {
            var watch = Stopwatch.StartNew();
            int quiet = 0;
            while (watch.ElapsedMilliseconds < timeoutMillis)
            {
                if (Volatile.Read(ref _httpInFlight) == 0 && Looper.MainLooper.IsIdle(150))
                {
                    if (++quiet >= 3)
                        return true;
                }
                else
                {
                    quiet = 0;
                }
                Thread.Sleep(25);
            }
            return false;
        }

        internal static void Log(string line)
        {
            if (Verbose)
                Console.Error.WriteLine(line);
        }

        internal static int NextViewId() => Interlocked.Increment(ref _nextViewId);

        #region Activities
        internal static void StartActivity(Context from, Intent intent, int requestCode, Action<int, Result, Intent> onResult = null)
        {
            Looper.MainLooper.Post(() =>
            {
                if (intent.Component == null)
                {
                    lock (OpenedIntents)
                        OpenedIntents.Add(intent.ToString());
                    return;
                }
                var previous = TopActivity;
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                activity.RequestCode = requestCode;
                activity.ResultHandler = onResult ?? (from is Activity caller ? (code, result, data) => caller.PerformActivityResult(code, result, data) : (Action<int, Result, Intent>)null);
                if (previous != null && previous.IsResumed)
                    previous.PerformPause();
                lock (Stack)
                    Stack.Add(activity);
                activity.PerformCreate(null);
                activity.PerformStart();
                activity.PerformResume();
                previous?.PerformStop();
            }, 0, null);
        }

        /// <summary>
        /// Hands a link to the activity whose intent filter takes it: OnNewIntent when it is
        /// running, else a new instance started with the link.
        /// </summary>
        public static void OpenLink(string url)
        {
            var type = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.DataPathPrefix != null && url.Contains(f.DataPathPrefix)));
            if (type == null)
                return;
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)) { Component = type };
            Run(() =>
            {
                var running = Activities.LastOrDefault(a => a.GetType() == type);
                if (running != null)
                    running.PerformNewIntent(intent);
                else
                    StartActivity(Application, intent, -1);
            });
        }

        internal static void Finish(Activity activity)
        {
            Looper.MainLooper.Post(() =>
            {
                bool wasTop;
                lock (Stack)
                {
                    if (!Stack.Contains(activity))
                        return;
                    wasTop = Stack.Last() == activity;
                    Stack.Remove(activity);
                }
                if (activity.IsResumed)
                    activity.PerformPause();
                lock (Dialogs)
                    Dialogs.RemoveAll(d => d.Owner == activity);
                var top = TopActivity;
                if (wasTop && top != null)
                {
                    top.PerformRestart();
                    top.PerformStart();
                    if (activity.RequestCode >= 0)
                        activity.ResultHandler?.Invoke(activity.RequestCode, activity.ResultCode, activity.ResultData);
                    top.PerformResume();
                }
                activity.PerformStop();
                activity.PerformDestroy();
            }, 0, null);
        }

        internal static void FinishAll()
        {
            foreach (var activity in Activities)
                activity.Finish();
        }
        #endregion

        #region Location and menus
        private static readonly List<Android.Gms.Location.LocationCallback> LocationCallbacks = new List<Android.Gms.Location.LocationCallback>();

        /// <summary>
        /// The device's last known location; null until the host is told one.
        /// </summary>
        public static Android.Locations.Location LastLocation { get; private set; }

        internal static void AddLocationCallback(Android.Gms.Location.LocationCallback callback)
        {
            lock (LocationCallbacks)
                LocationCallbacks.Add(callback);
        }

        internal static void RemoveLocationCallback(Android.Gms.Location.LocationCallback callback)
        {
            lock (LocationCallbacks)
                LocationCallbacks.Remove(callback);
        }

        /// <summary>
        /// The device moves: the new fix goes to every registered location callback.
        /// </summary>
        internal static void SetLocation(double latitude, double longitude)
        {
            LastLocation = new Android.Locations.Location("fused") { Latitude = latitude, Longitude = longitude, Accuracy = 10, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            List<Android.Gms.Location.LocationCallback> callbacks;
            lock (LocationCallbacks)
                callbacks = LocationCallbacks.ToList();
            foreach (var callback in callbacks)
                callback.OnLocationResult(new Android.Gms.Location.LocationResult(LastLocation));
        }

        /// <summary>
        /// The user taps a menu item: a drawer item of the top activity, the toolbar's up arrow
        /// ("home"), the map's my-location button ("my_location"), or an options menu item.
        /// </summary>
        internal static void SelectMenuItem(string name)
        {
            var top = TopActivity ?? throw new InvalidOperationException("no activity");
            var views = top.Window.DecorView.Descendants().ToList();
            if (name == "my_location")
            {
                (Android.Gms.Maps.GoogleMap.Shown.LastOrDefault() ?? throw new InvalidOperationException("no map on screen")).TapMyLocation();
                return;
            }
            if (name == "home")
            {
                var toolbar = views.OfType<Android.Support.V7.Widget.Toolbar>().LastOrDefault(t => t.IsOnScreen && t.HasNavigationHandlers);
                if (toolbar != null)
                    toolbar.PerformNavigationClick();
                else
                    top.DispatchOptionsItem(new Android.Views.MenuItem(Android.Resource.Id.Home, null));
                return;
            }
            int id = Resources.Id("Id", name) ?? throw new InvalidOperationException("no menu item '" + name + "'");
            foreach (var navigation in views.OfType<Android.Support.Design.Widget.NavigationView>())
            {
                var item = navigation.Menu.FindItem(id);
                if (item != null && item.IsVisible)
                {
                    navigation.Select(item);
                    return;
                }
            }
            top.DispatchOptionsItem(new Android.Views.MenuItem(id, null));
        }
        #endregion

        #region Permissions
        internal static bool IsGranted(string permission)
        {
            lock (Granted)
                return !DenyPermissions && Granted.Contains(permission);
        }

        /// <summary>
        /// Answers a permission request as the user would: granted unless the host was told to
        /// refuse.
        /// </summary>
        internal static void RequestPermissions(string[] permissions, Action<string[], Permission[]> onResult)
        {
            Looper.MainLooper.Post(() =>
            {
                var results = permissions.Select(p => DenyPermissions ? Permission.Denied : Permission.Granted).ToArray();
                lock (Granted)
                {
                    foreach (var permission in permissions)
                    {
                        if (!DenyPermissions)
                            Granted.Add(permission);
                    }
                }
                onResult(permissions, results);
            }, 0, null);
        }
        #endregion

        #region Dialogs, toasts, services
        internal static void ShowDialog(Dialog dialog)
        {
            lock (Dialogs)
                Dialogs.Add(dialog);
        }

        internal static void HideDialog(Dialog dialog)
        {
            lock (Dialogs)
                Dialogs.Remove(dialog);
        }

        internal static void ShowToast(string text)
        {
            lock (Toasts)
                Toasts.Add(text);
        }

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            lock (Services)
            {
                if (!Services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        Context.ConnectivityService => new Android.Net.ConnectivityManager(),
                        Context.NotificationService => new NotificationManager(),
                        Context.TelephonyService => new Android.Telephony.TelephonyManager(),
                        Context.LocationService => new Android.Locations.LocationManager(),
                        _ => null,
                    };
                    Services[name] = service;
                }
                return service;
            }
        }
        #endregion

        /// <summary>
        /// Counts the app's web requests in flight, from HttpClient's diagnostic events.
        /// </summary>
        private sealed class HttpObserver : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }

            public void OnNext(KeyValuePair<string, object> value)
            {
                if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref _httpInFlight);
                else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref _httpInFlight);
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
