/*
 * Sets up the Android application at launch. It keeps the application context in a static field
 * and starts App Center analytics, crash reporting and push. It then reads the install ID and the
 * package version and copies them, with the startup configuration, onto the shared
 * GlobalBookerModel instance.
 */
using Android.App;
using Android.Runtime;
using Android.Content;
using NordeRo.GlobalBooker.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Push;

namespace NordeRo.GlobalBooker
{
    public class GlobalBookerApplication : Application
    {
        protected string DeviceId { get; private set; }

        private Models.StartupConfig _startupConfig;

        /// <summary>
        /// Assigned in OnCreate, so AppContext returns null if it is called before the application
        /// has been created.
        /// </summary>
        private static Context _context;

        public static Context AppContext()
        {
            return _context;
        }

        /// <summary>
        /// Runtime constructor that wraps an existing Java object handle; it adds no setup of its
        /// own.
        /// </summary>
        public GlobalBookerApplication(IntPtr javaReference, JniHandleOwnership transfer)
               : base(javaReference, transfer)
        {

        }

        public override async void OnCreate()
        {
            base.OnCreate();

            _context = ApplicationContext;

            if (!AppCenter.Configured) // <--- this will avoid : Cannot change start-up behavior after starting app center
            {
                Push.PushNotificationReceived += (sender, e) =>
                {
                    // Add the notification message and title to the message

                    string message = "Push notification received:" +
                                    "\n\tNotification title: " + e.Title +
                                    "\n\tMessage: " + e.Message;

                    // If there is custom data associated with the notification,
                    // print the entries
                    if (e.CustomData != null)
                    {
                        message += "\n\tCustom data:\n";
                        foreach (string key in e.CustomData.Keys)
                        {
                            message += "\t\t" + key + " : " + e.CustomData[key] + "\n";
                        }
                    }
                };
            }
            Push.EnableFirebaseAnalytics();
            // The App Center token comes from string resources. The push handler and Firebase
            // analytics are set up before Start is called.
            AppCenter.Start(Resources.GetString(Resource.String.appcenter_token), typeof(Analytics), typeof(Crashes), typeof(Push));

            // OnCreate is async void, so everything from this await onward runs after OnCreate has
            // returned to its caller. The model fields below may therefore still be unset when
            // other code first reads them.
            Guid? installID = await AppCenter.GetInstallIdAsync();
            var pushEnabled = await Push.IsEnabledAsync();
            var enabled = pushEnabled;
            // A null install ID leaves DeviceId null.
            string deviceId = installID?.ToString();
            DeviceId = deviceId;

            var version = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionName;
            var versioncode = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionCode;

            var app = GlobalBookerModel.Instance;
            app.DeviceID = DeviceId;
            app.ThirdPartyDeviceID = DeviceId;
            app.AppVersion = version;
            app.AppTag = versioncode.ToString();
            // Holds null unless SetStartupConfigConfig ran before this point.
            app.AppConfig = _startupConfig;

        }

        /// <summary>
        /// Wraps the given config in a new StartupConfig, replacing any earlier one.
        /// </summary>
        protected void SetStartupConfigConfig(AppStartupConfig config)
        {

            _startupConfig = new NordeRo.GlobalBooker.Models.StartupConfig(config);

        }
    }
}
