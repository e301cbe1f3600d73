using Android.Content;
using Android.Gms.Location;
using Android.OS;
using NordeRo.GlobalBooker.LocationProvider;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Activities
{
    public partial class SplashScreenActivity
    {
        /// <summary>
        /// Builds the location client, request and callback. A split-payment link that started
        /// this instance keeps its token; an instance started by a link above the logged-in app
        /// only hands that token on in OnResume, while one started from the launcher starts up.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SplashScreenLayout);

            _isLoggedIn = GlobalBookerModel.Instance.LoginState == LoginState.LoggedIn && !IsTaskRoot;
            OnNewIntent(Intent);

            _isGooglePlayServicesInstalled = IsGooglePlayServicesInstalled();
            _fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(this);
            _locationRequest = new LocationRequest();
            _locationRequest.SetPriority(LocationRequest.PriorityBalancedPowerAccuracy);
            _locationRequest.SetInterval(OneMinute);
            _locationRequest.SetFastestInterval(FiveSeconds);
            _locationCallback = new FusedLocationProviderCallback(available => GlobalBookerModel.Instance.IsLocationAvailable = available, location =>
            {
                if (location != null)
                {
                    GlobalBookerModel.Instance.LastLocation = location;
                }
            });
        }

        /// <summary>
        /// Runs once, when the start-up config is there: reads the host and app configuration,
        /// logs in again with the stored settings when they allow it, then opens the next screen.
        /// </summary>
        private void OnStartupConfigLoaded(object sender, object e)
        {
            var model = GlobalBookerModel.Instance;
            model.OnStartupConfigLoaded -= OnStartupConfigLoaded;
            lock (_configLock)
            {
                if (_configLoaded || _loadingConfig)
                {
                    return;
                }

                _loadingConfig = true;
            }

            model.GetAppConfiguration(configuration => RunOnUiThread(() =>
            {
                _configLoaded = true;
                if (model.LocalSettings?.EnableAutoLogin == true && !string.IsNullOrWhiteSpace(model.Customer?.Email))
                {
                    if (model.LocalSettings.OpenAuthLogin)
                    {
                        model.OpenAuthLogin(model.Customer.CustomerDetailsMain, null, false, false, (success, state, message) => RunOnUiThread(OpenNextScreen));
                    }
                    else
                    {
                        model.EmailLogin(model.Customer.Email, model.LocalSettings.Password, true, false, (state, message) => RunOnUiThread(OpenNextScreen));
                    }
                }
                else
                {
                    OpenNextScreen();
                }
            }));
        }

        /// <summary>
        /// Goes on without a location: start-up continues once the start-up config is there.
        /// </summary>
        private void ShowBookingScreen()
        {
            if (GlobalBookerModel.Instance.AppConfig == null)
            {
                GlobalBookerModel.Instance.OnStartupConfigLoaded += OnStartupConfigLoaded;
            }
            else
            {
                OnStartupConfigLoaded(null, null);
            }
        }

        /// <summary>
        /// The booking screen when logged in, else the signed-out screen; this one closes.
        /// </summary>
        private void OpenNextScreen()
        {
            var next = GlobalBookerModel.Instance.LoginState == LoginState.LoggedIn ? typeof(HomeActivity) : typeof(LoggedOutActivity);
            StartActivity(new Intent(this, next));
            Finish();
        }
    }
}
