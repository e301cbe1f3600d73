/*
 * Launch activity that also receives SplitPaymentRedirect deep links and keeps the link's token
 * query value in _splitToken. On a normal resume with fine location granted, it starts fused
 * location updates. It then stores the last known location in GlobalBookerModel and either waits
 * for the startup config event or runs its handler at once. Without the permission it asks once
 * per instance, and the answer routes back into the same location calls, or to ShowBookingScreen
 * when denied. A resume with _isLoggedIn set instead hands any pending token to the model's
 * split-payment retrieval and finishes. Location updates stop only when the activity pauses while
 * finishing.
 */
using System;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Models;
using Console = System.Console;

namespace NordeRo.GlobalBooker.Activities
{
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
              Categories = new[] { Android.Content.Intent.CategoryBrowsable, Android.Content.Intent.CategoryDefault },
              DataScheme = "@string/custom_url_data_data_scheme", 
              DataHost = "@string/custom_url_data_data_host",
              DataPathPrefix = "SplitPaymentRedirect",
              AutoVerify = true)]
    [Activity(Theme = "@style/AppTheme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class SplashScreenActivity : AppCompatActivity
    {
        // Limits the permission request to the first resume without the permission, so returning
        // from a denied prompt does not ask again.
        private bool _shouldCheckLocationServiceOnResume = true;
        // Durations in milliseconds: 1000 * 60 = 60000 for one minute and 1000 * 5 = 5000 for five
        // seconds.
        private const long OneSecond = 1000;
        private const long OneMinute = 1000 * 60;
        private const long FiveSeconds = 1000 * 5;
        // Request codes that tell OnRequestPermissionsResult which flow asked: 1000 continues with
        // the last-location read, 1100 with starting updates.
        private const int RcLastLocationPermissionCheck = 1000;
        private const int RcLocationUpdatesPermissionCheck = 1100;
        private const string KeyRequestingLocationUpdates = "requesting_location_updates";

        private bool _isGooglePlayServicesInstalled;
        private bool _isRequestingLocationUpdates;
        // Used by the location methods; the fused client must be set before OnResume reaches them
        // with the permission granted, since those calls dereference it.
        private LocationCallback _locationCallback;
        private LocationRequest _locationRequest;
        private FusedLocationProviderClient _fusedLocationProviderClient;
        private readonly object _configLock = new object();
        private bool _loadingConfig;
        private bool _configLoaded;
        // When set, the next OnResume skips the location flow and only forwards the split token
        // and finishes; it is cleared first so this happens once.
        private bool _isLoggedIn;
        // Token from a deep link's query, held until OnResume publishes or forwards it.
        private string _splitToken;

        // Parses links delivered to an existing instance. For example, a link ending in
        // SplitPaymentRedirect?token=abc sets _splitToken to "abc", while a link without a token
        // parameter sets it to null. A data string that is not an absolute URI makes the Uri
        // constructor throw.
        protected override void OnNewIntent(Intent intent)
        {
            var data = intent.DataString;
            if (!string.IsNullOrWhiteSpace(data))
            {
                var url = new System.Uri(data);
                _splitToken = System.Web.HttpUtility.ParseQueryString(url.Query).Get("token");
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();

            if (_isLoggedIn)
            {
                _isLoggedIn = false;
                if (!string.IsNullOrEmpty(_splitToken))
                {
                    // The token is passed on before the field is nulled below; the meaning of the
                    // false argument is defined by the model.
                    GlobalBookerModel.Instance.RetrieveSplitPaymentBooking((string)_splitToken.Clone(), false);
                }

                _splitToken = null;
                Finish();
                return;
            }

            // Published on each normal resume, and it becomes null when no link was received, so
            // the model always holds the current value.
            GlobalBookerModel.Instance.SplitPaymentToken = (string)_splitToken?.Clone();
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                // Updates start before the last-location read, and the flag is set only after the
                // request call completes.
                await StartRequestingLocationUpdates();
                _isRequestingLocationUpdates = true;
                await GetLastLocationFromDevice();
            }
            else if (_shouldCheckLocationServiceOnResume)
            {
                _shouldCheckLocationServiceOnResume = false;
                // Uses the last-location code, so a grant continues in GetLastLocationFromDevice.
                RequestLocationPermission(RcLastLocationPermissionCheck);
            }
        }

        public override void OnBackPressed()
        {
            //Do not allow back, we are waiting to determine what Activity to show when rootActivity is set
        }

        // Stores the provider's last location in the model; it can be null when the device has
        // none. If the config is not loaded yet, it subscribes to the model's config event.
        // Otherwise it calls the handler directly with null arguments.
        private async Task GetLastLocationFromDevice()
        {
            Location location = await _fusedLocationProviderClient.GetLastLocationAsync();
            GlobalBookerModel.Instance.LastLocation = location;

            if (GlobalBookerModel.Instance.AppConfig == null)
            {
                GlobalBookerModel.Instance.OnStartupConfigLoaded += OnStartupConfigLoaded;
            }
            else
            {
                OnStartupConfigLoaded(null, null);
            }
        }

        private bool IsNetworkAvailable()
        {
            // No active network counts as offline; otherwise the result is that network's
            // connected state.
            ConnectivityManager cm = (ConnectivityManager)GetSystemService(ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            if (activeNetwork == null)
            {
                return false;
            }
                
            return activeNetwork.IsConnected;
        }

        private void RequestLocationPermission(int requestCode)
        {

            // After an earlier denial, a dialog with the rationale text is shown first, and its
            // action issues the same request. Either way, the answer arrives in
            // OnRequestPermissionsResult with the given requestCode.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.AccessFineLocation))
            {
                RunOnUiThread(
                     () => new LORRIRIAAlertDialogFragment(
                         null,
                         Resources.GetString(Resource.String.permission_location_rationale),
                         () => ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.AccessFineLocation }, requestCode)
                     ).Show(
                         SupportFragmentManager, "Permission Location Rational Dialog"
                     ));
            }
            else
            {
                ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.AccessFineLocation }, requestCode);
            }
        }

        private async Task StartRequestingLocationUpdates()
        {
            await _fusedLocationProviderClient.RequestLocationUpdatesAsync(_locationRequest, _locationCallback, null);
        }

        // As an async void method it cannot be awaited, so removal may finish after OnPause
        // returns. The flag is cleared before the await so a second call returns early.
        private async void StopRequestingLocationUpdates()
        {
            if (!_isRequestingLocationUpdates)
            {
                return;
            }

            _isRequestingLocationUpdates = false;

            if(_fusedLocationProviderClient != null)
            {
                await _fusedLocationProviderClient?.RemoveLocationUpdatesAsync(_locationCallback);
            }
            
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean(KeyRequestingLocationUpdates, _isRequestingLocationUpdates);
            base.OnSaveInstanceState(outState);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Updates keep running across ordinary pauses and are removed only when the activity
            // is closing.
            if (IsFinishing)
            {
                StopRequestingLocationUpdates();
            }
        }

        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Check if the only required permission has been granted
            if (requestCode == RcLastLocationPermissionCheck || requestCode == RcLocationUpdatesPermissionCheck)
            {
                // Only a single granted result counts as success. An empty result array or a
                // denial falls through to ShowBookingScreen, so the app continues without
                // location.
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    if (requestCode == RcLastLocationPermissionCheck)
                    {
                        await GetLastLocationFromDevice();
                    }
                    else
                    {
                        await StartRequestingLocationUpdates();
                        _isRequestingLocationUpdates = true;
                    }
                    // The base handler is called only on the success path.
                    base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        ShowBookingScreen();
                    });
                }
            }
            else
            {
                // Any other request code is only logged.
                Android.Util.Log.Debug("FusedLocationProviderSample", "Don't know how to handle requestCode " + requestCode);
            }
        }

        // Returns true only for Success. A user-resolvable error is logged with its error string,
        // and any other result returns false without logging.
        private bool IsGooglePlayServicesInstalled()
        {
            int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (queryResult == ConnectionResult.Success)
            {
                Android.Util.Log.Info("SplashScreenActivity", "Google Play Services is installed on this device.");
                return true;
            }

            if (GoogleApiAvailability.Instance.IsUserResolvableError(queryResult))
            {
                string errorString = GoogleApiAvailability.Instance.GetErrorString(queryResult);
                Android.Util.Log.Error("SplashScreenActivity", "There is a problem with Google Play Services on this device: {0} - {1}",
                        queryResult, errorString);
            }

            return false;
        }
    }
}
