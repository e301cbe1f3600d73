/*
 * Runs the app's home screen: a navigation drawer whose items open other activities, plus a frame
 * that hosts a home fragment. OnCreate builds the drawer, subscribes to model and fragment-manager
 * events, and prepares fused location updates when Google Play Services is available. OnResume
 * starts those updates and reads the last known location, which is stored on the shared
 * GlobalBookerModel singleton and announced through OnLocationUpdate. Fragments can start or stop
 * updates through FragmentsManager's OnHomeActivityFragment event, gated by
 * _isRequestingLocationUpdates. OnPause arms a flag so the next resume can offer a dialog about a
 * current booking, and OnDestroy removes the subscriptions made in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.LocationProvider;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Color = Android.Graphics.Color;
using Fragment = Android.Support.V4.App.Fragment;
using Uri = Android.Net.Uri;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class HomeActivity : AppCompatActivity, DrawerLayout.IDrawerListener, NavigationView.IOnNavigationItemSelectedListener
    {
        /// <summary>
        /// Durations are in milliseconds; ThirtySeconds is the interval given to the location
        /// request.
        /// </summary>
        private const long OneSecond = 1000, ThirtySeconds = 30000;
        private const string KeyRequestingLocationUpdates = "requesting_location_updates";

        private DrawerLayout _drawerLayout;
        private NavigationView _navigationView;
        /// <summary>
        /// Each item is looked up once in SetupDrawer, and OnNavigationItemSelected matches the
        /// tapped item against these fields by reference.
        /// </summary>
        private IMenuItem _bookATaxiMenuItem;
        private IMenuItem _ridePayMenuItem;
        private IMenuItem _bookingsMenuItem;
        private IMenuItem _favoriteMenuItem;
        private IMenuItem _profileMenuItem;
        private IMenuItem _settingsMenuItem;
        private IMenuItem _parentTrackerItem;
        private IMenuItem _promoCodeMenuItem;
        private IMenuItem _shareMenuItem;
        private IMenuItem _callOperatorMenuItem;
        private IMenuItem _aboutMenuItem;
        private IMenuItem _logoutMenuItem;

        /// <summary>
        /// This is a private copy of the model's provider list, built in
        /// EnabledDisableCallOperator. The call operator actions act only when it holds exactly one
        /// entry.
        /// </summary>
        private IList<ServiceProviderDetails> _serviceProviders;

        /// <summary>
        /// These three are created only when Google Play Services is installed and stay null
        /// otherwise, so every path that uses them is gated by _isGooglePlayServicesInstalled.
        /// </summary>
        private FusedLocationProviderClient _fusedLocationProviderClient;
        private LocationCallback _locationCallback;
        private LocationRequest _locationRequest;
        private bool _isGooglePlayServicesInstalled;
        /// <summary>
        /// This is true while updates are (or are about to be) requested. It makes a repeated start
        /// from a fragment a no-op and lets StopRequestingLocationUpdates return early when already
        /// stopped.
        /// </summary>
        private bool _isRequestingLocationUpdates;

        /// <summary>
        /// OnPause sets this and the dialog branch of OnResume clears it, so the very first resume
        /// after creation never shows the booking dialog.
        /// </summary>
        private bool _checkActiveBookingOnResume;

        /// <summary>
        /// Raised with null arguments before any drawer item is handled, whichever item was chosen.
        /// </summary>
        public event EventHandler OnClearBooking;

        /// <summary>
        /// Raised with null arguments after GlobalBookerModel.Instance.LastLocation has been
        /// written, by both the periodic callback and the one-off last-location query.
        /// </summary>
        public event EventHandler OnLocationUpdate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be inflated before any FindViewById call below, or those lookups
            // return null.
            SetContentView(Resource.Layout.HomeActivity);

            //initialize drawer
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.navDrawer);
            _drawerLayout.AddDrawerListener(this);

            //initialize navigation view
            _navigationView = FindViewById<NavigationView>(Resource.Id.navigation);
            _navigationView.SetNavigationItemSelectedListener(this);

            //get menu header
            View header = _navigationView.GetHeaderView(0);
            TextView txtHeader = header.FindViewById<TextView>(Resource.Id.txtMenuHeader);
            // With no customer loaded, the null-conditional chain yields null and the header shows
            // no name.
            txtHeader.Text = GlobalBookerModel.Instance.Customer?.FirstName;

            // The fragment gets a callback that opens LoggedOutActivity and then, three seconds
            // later, clears the fragment back stack and finishes this activity. The logout drawer
            // item runs the same sequence.
            FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new HomeFragment(() =>
            {
                StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                Task.Delay(new TimeSpan(0, 0, 0, 3)).ContinueWith(t =>
                {
                    CloseActivity();
                });
            }));

            //Events
            GlobalBookerModel.Instance.OnServiceProviderUpdated += ServiceProviderUpdatedHandler;
            GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged += BookingHistoryChangedHandler;

            // Order matters here. SetupDrawer assigns _callOperatorMenuItem before
            // EnabledDisableCallOperator sets its visibility. SetupInitialLocationUpdate sets
            // _isGooglePlayServicesInstalled, which InitializeLocationUpdateEvent then reads.
            SetupDrawer();
            EnabledDisableCallOperator(GlobalBookerModel.Instance.ServiceProviderDetail);
            SetupInitialLocationUpdate();
            InitializeLocationUpdateEvent();

            // Several activities may share this singleton event; CallFinishHandler reacts only
            // when the passed activity is this instance.
            FragmentsManager.Instance.OnCallFinish += CallFinishHandler;
        }

        protected override void OnDestroy()
        {
            GlobalBookerModel.Instance.OnServiceProviderUpdated -= ServiceProviderUpdatedHandler;
            // BookingHistory is checked here because the model may have replaced or cleared it
            // since OnCreate subscribed.
            if (GlobalBookerModel.Instance.BookingHistory != null)
            {
                GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged -= BookingHistoryChangedHandler;
            }
            FragmentsManager.Instance.OnCallFinish -= CallFinishHandler;
            // This handler was added only when Play Services was present. Removing a delegate that
            // is not subscribed is a no-op for C# events, so the removal is unconditional.
            FragmentsManager.Instance.OnHomeActivityFragment -= HomeActivityFragmentHandler;
            base.OnDestroy();
        }

        private void ServiceProviderUpdatedHandler(object sender, IList<ServiceProviderDetails> detail)
        {
            // The menu item's visibility is recomputed from the new list each time the model
            // reports a change.
            EnabledDisableCallOperator(detail);
        }

        private void BookingHistoryChangedHandler(object sender, EventArgs e)
        {
            // true makes ShowHideBookings invalidate the options menu after recomputing the
            // bookings item's visibility.
            ShowHideBookings(true);
        }

        private void CallFinishHandler(object sender, object activity)
        {
            // This is a reference comparison, so only a request aimed at this exact activity
            // instance finishes it.
            if (activity == this)
            {
                Finish();
            }
        }

        /// <summary>
        /// This must be async void to match the event signature. A true argument starts updates
        /// unless they are already flagged as requested; false stops them.
        /// </summary>
        private async void HomeActivityFragmentHandler(object sender, bool startLocationUpdate)
        {
            await StartStopLocationUpdate(startLocationUpdate);
        }

        protected override async void OnResume()
        {
            base.OnResume();

            // The dialog needs three things: a pause since the last check, no other screen having
            // already shown it this time, and at least one current booking. A null history or list
            // makes the lifted comparison null > 0 false, so the else branch runs.
            if (_checkActiveBookingOnResume && !GlobalBookerModel.Instance.BookAnotherRideDialogIsAlreadyShown &&
                GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.Count > 0)
            {
                // The flag is cleared before showing the dialog so that it is offered once per
                // pause/resume cycle.
                _checkActiveBookingOnResume = false;
                string header = Resources.GetString(Resource.String.book_another_taxi);
                // The message ends with the pickup address of the first current booking, or with
                // nothing when any link in the chain is null.
                string message = $"{Resources.GetString(Resource.String.you_currently_have_booking)} {GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.FirstOrDefault()?.Pickup?.Address?.FullTextAddress}";
                BookAnotherTaxiDialogFragment bookAnotherTaxiDialogFragment = new BookAnotherTaxiDialogFragment(header, message,
                    Resources.GetString(Resource.String.book_another_taxi), Resources.GetString(Resource.String.return_to_active),
                    async () =>
                    {
                        // Choosing to book another taxi performs the same subscription and
                        // location start as the else branch below. While the dialog is open,
                        // neither has happened yet.
                        GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;

                        if (_isGooglePlayServicesInstalled)
                        {
                            _isRequestingLocationUpdates = true;
                            await StartRequestingLocationUpdates();
                            await GetLastLocationFromDevice();
                        }
                    },
                    () =>
                    {
                        // Returning to the active booking opens the booking status screen without
                        // starting location updates here.
                        StartActivity(new Intent(this, typeof(BookingStatusActivity)));
                    });
                // The dialog is not cancelable, so back or an outside tap cannot dismiss it; the
                // user must pick one of the two actions.
                bookAnotherTaxiDialogFragment.Cancelable = false;
                bookAnotherTaxiDialogFragment.Show(SupportFragmentManager, "Book Another Ride Dialog");
            }
            else
            {
                // This subscription is paired with the removal in OnPause, so the handler is
                // attached only while the activity is resumed.
                GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
                if (_isGooglePlayServicesInstalled)
                {
                    // The flag is set before the awaits so that a fragment start request arriving
                    // meanwhile is ignored by StartStopLocationUpdate.
                    _isRequestingLocationUpdates = true;
                    await StartRequestingLocationUpdates();
                    await GetLastLocationFromDevice();
                }
            }

            // This is reset after every resume, so the flag suppresses the dialog for at most one
            // resume.
            GlobalBookerModel.Instance.BookAnotherRideDialogIsAlreadyShown = false;
        }

        private async Task StartStopLocationUpdate(bool startLocationUpdate)
        {
            if (startLocationUpdate)
            {
                // _isRequestingLocationUpdates is set to true in SetupInitialLocationUpdate and on
                // resume, so start requests from fragments are ignored until a stop has cleared it.
                if (_isRequestingLocationUpdates)
                {
                    return;
                }
                _isRequestingLocationUpdates = true;
                await StartRequestingLocationUpdates();
                await GetLastLocationFromDevice();
            }
            else
            {
                // The stop path clears the flag, which allows a later start request from a
                // fragment to go through.
                StopRequestingLocationUpdates();
            }
        }

        private void InitializeLocationUpdateEvent()
        {
            // The subscription depends on Play Services because the start path dereferences
            // _fusedLocationProviderClient, which exists only when Play Services is installed.
            if (_isGooglePlayServicesInstalled)
            {
                FragmentsManager.Instance.OnHomeActivityFragment += HomeActivityFragmentHandler;
            }
        }

        private void SetupInitialLocationUpdate()
        {
            // The flag is set even without Play Services. In that case
            // StopRequestingLocationUpdates just clears it and skips removal, because the client
            // is null.
            _isRequestingLocationUpdates = true;
            _isGooglePlayServicesInstalled = IsGooglePlayServicesInstalled();

            if (_isGooglePlayServicesInstalled)
            {
                // The request uses balanced power accuracy with a 30000 ms update interval.
                var builder = new LocationRequest();
                builder.SetPriority(LocationRequest.PriorityBalancedPowerAccuracy);
                builder.SetInterval(ThirtySeconds);
                _locationRequest = builder;

                // The first delegate records location availability on the model. The second stores
                // each non-null location and raises OnLocationUpdate.
                _locationCallback = new FusedLocationProviderCallback((locationAvailable) =>
                {
                    GlobalBookerModel.Instance.IsLocationAvailable = locationAvailable;
                }, (location) =>
                {
                    // Null fixes are dropped here. GetLastLocationFromDevice, by contrast, stores
                    // whatever the query returns, including null.
                    if (location != null)
                    {
                        GlobalBookerModel.Instance.LastLocation = location;
                        OnLocationUpdate?.Invoke(this, null);
                    }

                });

                _fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(this);
            }
        }

        private bool IsGooglePlayServicesInstalled()
        {
            // The result is a ConnectionResult code; Success means the services are available and
            // usable.
            int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (queryResult == ConnectionResult.Success)
            {
                Log.Info("HomeActivity", "Google Play Services is installed on this device.");
                return true;
            }

            // Only errors the user could resolve are logged. Any other failure code returns false
            // without a log entry, and no resolution dialog is shown in either case.
            if (GoogleApiAvailability.Instance.IsUserResolvableError(queryResult))
            {
                string errorString = GoogleApiAvailability.Instance.GetErrorString(queryResult);
                Log.Error("HomeActivity", "There is a problem with Google Play Services on this device: {0} - {1}", queryResult, errorString);
            }

            return false;
        }

        private async Task StartRequestingLocationUpdates()
        {
            // This registers _locationCallback with the request built in
            // SetupInitialLocationUpdate. It requires the client to exist, so it is only reached
            // when Play Services is installed.
            await _fusedLocationProviderClient.RequestLocationUpdatesAsync(_locationRequest, _locationCallback, null);
        }

        /// <summary>
        /// Callers do not await this async void method, so removal may still be in progress when
        /// they continue.
        /// </summary>
        private async void StopRequestingLocationUpdates()
        {
            if (!_isRequestingLocationUpdates)
            {
                return;
            }

            // The flag is cleared before the await, so a second stop call during removal returns
            // at the guard above.
            _isRequestingLocationUpdates = false;

            if (_fusedLocationProviderClient != null)
            {
                await _fusedLocationProviderClient?.RemoveLocationUpdatesAsync(_locationCallback);
            }
        }

        private async Task GetLastLocationFromDevice()
        {
            // The last known location can be null, for example when none has been recorded yet. It
            // is stored as is and OnLocationUpdate is raised regardless.
            Location location = await _fusedLocationProviderClient.GetLastLocationAsync();
            GlobalBookerModel.Instance.LastLocation = location;
            OnLocationUpdate?.Invoke(this, null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The drawer opens from the start edge. Every item still falls through to the base
                // implementation, whose result is returned.
                case Android.Resource.Id.Home: //home icon is also the menu indicator icon
                    _drawerLayout.OpenDrawer((int)GravityFlags.Start);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void CloseActivity()
        {
            // The fragment back stack is cleared before finishing, so no stacked fragments outlive
            // the activity.
            FragmentsManager.Instance.ClearBackStack(this);
            Finish();
        }

        /// <summary>
        /// The call operator item is shown only on devices with telephony and only when the model
        /// supplies at least one provider. For example, two providers make it visible, but tapping
        /// it dials only when the count is exactly one.
        /// </summary>
        private void EnabledDisableCallOperator(IList<ServiceProviderDetails> details)
        {
            if (PackageManager.HasSystemFeature(PackageManager.FeatureTelephony))
            {
                if (details != null && details.Count > 0)
                {
                    if (_serviceProviders == null)
                    {
                        _serviceProviders = new List<ServiceProviderDetails>();
                    }
                    else
                    {
                        _serviceProviders.Clear();
                    }

                    foreach (ServiceProviderDetails serviceProvider in details)
                    {
                        // Each entry's Clone() result is stored, so later changes to the model's
                        // objects do not reach this list. A null entry, or a clone of another
                        // type, is added as null and still counts.
                        _serviceProviders.Add(serviceProvider?.Clone() as ServiceProviderDetails);
                    }

                    // RunOnUiThread runs the visibility change at once on the UI thread, or posts
                    // it there from any other thread. The null-conditional covers a call made
                    // before SetupDrawer.
                    RunOnUiThread(() =>
                    {
                        _callOperatorMenuItem?.SetVisible(_serviceProviders?.Count > 0);
                    });
                }
                else
                {
                    // With a null or empty list the item is hidden, and _serviceProviders keeps
                    // whatever it held before.
                    RunOnUiThread(() =>
                    {
                        _callOperatorMenuItem?.SetVisible(false);
                    });
                }
            }
            else
            {
                RunOnUiThread(() =>
                {
                    _callOperatorMenuItem?.SetVisible(false);
                });
            }
        }

        /// <summary>
        /// If the user has denied the permission before, a Snackbar explains why and requests it
        /// only when OK is tapped. Otherwise it is requested directly.
        /// </summary>
        private void RequestCallPhonePermission(int requestCode)
        {
            // Provide an additional rationale to the user if the permission was not granted
            // and the user would benefit from additional context for the use of the permission.
            // For example, if the request has been denied previously.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.CallPhone))
            {
                // Display a SnackBar with a button to request the missing permission.
                RunOnUiThread(() =>
                {
                    Snackbar.Make(Window.DecorView.RootView, Resource.String.enable_phone_permission,
                            Snackbar.LengthIndefinite).SetAction(Resource.String.ok, new Action<View>(delegate (View obj)
                    {
                        // The caller's requestCode is passed through. OnRequestPermissionsResult
                        // acts only on 1001.
                        ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.CallPhone },
                            requestCode);
                    })).Show();
                });
            }
            else
            {
                // Request the permission. The result will be received in onRequestPermissionResult().
                ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.CallPhone }, requestCode);
            }
        }

        /// <summary>
        /// The result arrives after RequestCallPhonePermission. Any other request code goes
        /// straight to the base implementation.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 1001)
            {
                // Received permission result for call phone permission.
                // Check if the only required permission has been granted
                if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    if (requestCode == 1001)
                    {
                        if (_serviceProviders?.Count == 1)
                        {
                            string contactNo = _serviceProviders?.FirstOrDefault()?.ContactNo;

                            // Once the permission is granted, ActionCall places the call directly.
                            // The drawer item instead uses ActionDial, which only opens the
                            // dialer.
                            Intent phoneIntent = new Intent(Intent.ActionCall);
                            phoneIntent.SetData(Uri.Parse($"tel:{contactNo}"));
                            StartActivity(phoneIntent);
                        }
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        // The OK action has an empty body; tapping it only dismisses the
                        // indefinite Snackbar.
                        Snackbar.Make(Window.DecorView.RootView, Resource.String.unable_to_call,
                            Snackbar.LengthIndefinite).SetAction(Resource.String.ok, new Action<View>(delegate (View obj)
                        {
                        })).Show();
                    });
                }
            }

            // The base implementation is called for every request code, including 1001.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Each item gets the same treatment. It is looked up by id, given an icon drawn by
        /// AppStyle on a 40x40 rectangle, tinted, and given a coloured title. Feature-dependent
        /// items then get their visibility set. The logout item uses its own colour resource.
        /// </summary>
        private void SetupDrawer()
        {
            //book a taxi
            _bookATaxiMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_book_a_taxi);
            _bookATaxiMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfBookATaxiMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            // Mutate() gives this icon its own drawable state, so the colour filter does not
            // spread to other drawables sharing the same constant state.
            Drawable bookATaxiMenuIcon = _bookATaxiMenuItem.Icon.Mutate();
            // SrcIn keeps the icon's shape and alpha and replaces its colour with the parsed menu
            // icon colour.
            bookATaxiMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_bookATaxiMenuItem);

            //ride pay
            _ridePayMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_ride_pay);
            _ridePayMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfRidePayMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable ridePayMenuIcon = _ridePayMenuItem.Icon.Mutate();
            ridePayMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_ridePayMenuItem);
            // The visibility helpers are called without invalidation; a single
            // InvalidateOptionsMenu at the end covers every change.
            ShowHideRidePay();

            //bookings
            _bookingsMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_bookings);
            _bookingsMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfBookingMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable bookingsMenuItem = _bookingsMenuItem.Icon.Mutate();
            bookingsMenuItem.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_bookingsMenuItem);
            ShowHideBookings();

            //favorite
            _favoriteMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_favorites);
            _favoriteMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfFavouritesMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable favoritesMenuIcon = _favoriteMenuItem.Icon.Mutate();
            favoritesMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_favoriteMenuItem);

            //profile
            _profileMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_profile);
            _profileMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfProfileMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable profileMenuIcon = _profileMenuItem.Icon.Mutate();
            profileMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_profileMenuItem);

            //setting
            _settingsMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_settings);
            _settingsMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfSettingsMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable settingsMenuIcon = _settingsMenuItem.Icon.Mutate();
            settingsMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_settingsMenuItem);

            //parent tracker
            _parentTrackerItem = _navigationView.Menu.FindItem(Resource.Id.m_parent_tracker);
            _parentTrackerItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfParentTrackerMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable parentTrackerMenuIcon = _parentTrackerItem.Icon.Mutate();
            parentTrackerMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_parentTrackerItem);
            ShowHideParentTracker();

            //promo code
            _promoCodeMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_promo_codes);
            _promoCodeMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfPromocodeMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable promocodeMenuIcon = _promoCodeMenuItem.Icon.Mutate();
            promocodeMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_promoCodeMenuItem);
            ShowHidePromoCodes();

            //share
            _shareMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_share);
            _shareMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfShareMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable shareMenuIcon = _shareMenuItem.Icon.Mutate();
            shareMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_shareMenuItem);

            //call operator
            _callOperatorMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_call_operator);
            _callOperatorMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfCallOperatorMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable callOperatorMenuIcon = _callOperatorMenuItem.Icon.Mutate();
            callOperatorMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_callOperatorMenuItem);

            //about
            _aboutMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_about);
            _aboutMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfAboutMenuIcon(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            Drawable aboutMenuIcon = _aboutMenuItem.Icon.Mutate();
            aboutMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_aboutMenuItem);

            //logout
            _logoutMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_logout);
            // The logout item uses menuLogoutIconColor for both the drawn icon and the tint, which
            // sets it apart from the other items.
            _logoutMenuItem.SetIcon(new BitmapDrawable(Resources, AppStyle.ImageOfLogoutMenuCanvas(new RectF(0, 0, 40, 40),
                Color.ParseColor(Resources.GetString(Resource.String.menuLogoutIconColor)))));
            Drawable logoutMenuIcon = _logoutMenuItem.Icon.Mutate();
            logoutMenuIcon.SetColorFilter(Color.ParseColor(Resources.GetString(Resource.String.menuLogoutIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_logoutMenuItem);

            // One invalidation after all icons, titles and visibilities are set, instead of one
            // per item.
            InvalidateOptionsMenu();
        }

        private void UpdateMenuTitleColor(IMenuItem menuItem)
        {
            // The formatted title is wrapped in a SpannableString, and one ForegroundColorSpan
            // over its full length recolours the text. ExclusiveExclusive means text inserted at
            // either end does not take the colour.
            SpannableString s = new SpannableString(menuItem.TitleFormatted);
            s.SetSpan(new ForegroundColorSpan(Color.ParseColor(Resources.GetString(Resource.String.menuItemTextColor))), 0, s.Length(), SpanTypes.ExclusiveExclusive);
            menuItem.SetTitle(s);
        }

        /// <summary>
        /// Ride pay is visible only when RidePayEnabled is exactly true. A missing configuration
        /// gives null == true, which is false, and hides it. The same pattern is used by the
        /// helpers below.
        /// </summary>
        private void ShowHideRidePay(bool inValidate = false)
        {
            if (_ridePayMenuItem != null)
            {
                _ridePayMenuItem.SetVisible(GlobalBookerModel.Instance?.AppConfiguration?.RidePayEnabled == true);
            }

            if (inValidate)
            {
                InvalidateOptionsMenu();
            }
        }

        private void ShowHideBookings(bool inValidate = false)
        {
            if (_bookingsMenuItem != null)
            {
                // The bookings item appears only when the history holds at least one booking. A
                // null history or list hides it.
                _bookingsMenuItem.SetVisible(GlobalBookerModel.Instance?.BookingHistory?.Bookings?.Any() == true);
            }
            
            if (inValidate)
            {
                InvalidateOptionsMenu();
            }
        }

        private void ShowHidePromoCodes(bool inValidate = false)
        {
            if (_promoCodeMenuItem != null)
            {
                // Promotion codes come from the host settings, not from AppConfiguration like ride
                // pay and the parent tracker.
                _promoCodeMenuItem.SetVisible(GlobalBookerModel.Instance?.HostConfigurationHome?.HostSettings?.PromotionCodesEnabled == true);
            }

            if (inValidate)
            {
                InvalidateOptionsMenu();
            }
        }

        private void ShowHideParentTracker(bool inValidate = false)
        {
            if (_parentTrackerItem != null)
            {
                // The parent tracker item follows the TrackMyTaxiEnabled setting.
                _parentTrackerItem.SetVisible(GlobalBookerModel.Instance?.AppConfiguration?.TrackMyTaxiEnabled == true);
            }

            if (inValidate)
            {
                InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// These four drawer listener callbacks are required by DrawerLayout.IDrawerListener and
        /// have empty bodies.
        /// </summary>
        public void OnDrawerClosed(View drawerView)
        {
        }

        public void OnDrawerOpened(View drawerView)
        {
        }

        public void OnDrawerSlide(View drawerView, float slideOffset)
        {
        }

        public void OnDrawerStateChanged(int newState)
        {
        }

        /// <summary>
        /// Items are matched by reference to the fields filled in SetupDrawer. Unchecking the item
        /// and returning false keep the drawer from showing a selection.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            OnClearBooking?.Invoke(this, null);
            menuItem.SetChecked(false);

            if (menuItem == _bookATaxiMenuItem)
            {
                // Booking a taxi stays in this activity and only asks FragmentsManager to clear
                // its fragment stack.
                FragmentsManager.Instance.ClearFragmentStack(this);
            }
            else if (menuItem == _ridePayMenuItem)
            {
                StartActivity(new Intent(this, typeof(RidePayActivity)));
            }
            else if (menuItem == _bookingsMenuItem)
            {
                StartActivity(new Intent(this, typeof(BookingsActivity)));
            }
            else if (menuItem == _favoriteMenuItem)
            {
                StartActivity(new Intent(this, typeof(FavouritesActivity)));
            }
            else if (menuItem == _profileMenuItem)
            {
                StartActivity(new Intent(this, typeof(ProfileActivity)));
            }
            else if (menuItem == _settingsMenuItem)
            {
                StartActivity(new Intent(this, typeof(SettingsActivity)));
            }
            else if (menuItem == _parentTrackerItem)
            {
                StartActivity(new Intent(this, typeof(ParentTrackerActivity)));
            }
            else if (menuItem == _promoCodeMenuItem)
            {
                StartActivity(new Intent(this, typeof(PromoCodesActivity)));
            }
            else if (menuItem == _shareMenuItem)
            {
                StartActivity(new Intent(this, typeof(ShareActivity)));
            }
            else if (menuItem == _callOperatorMenuItem)
            {
                // The visibility check keeps a hidden item from dialing. With zero or several
                // providers, the tap does nothing beyond closing the drawer.
                if (_callOperatorMenuItem.IsVisible)
                {
                    if (_serviceProviders?.Count == 1)
                    {
                        string contactNo = _serviceProviders?.FirstOrDefault()?.ContactNo;

                        // ActionDial opens the dialer with the number filled in and does not need
                        // the CALL_PHONE permission.
                        Intent phoneIntent = new Intent(Intent.ActionDial);
                        phoneIntent.SetData(Uri.Parse($"tel:{contactNo}"));
                        StartActivity(phoneIntent);
                    }
                }
            }
            else if (menuItem == _aboutMenuItem)
            {
                StartActivity(new Intent(this, typeof(AboutActivity)));
            }
            else if (menuItem == _logoutMenuItem)
            {
                // The model's Logout callback is moved onto the UI thread before starting
                // LoggedOutActivity. The activity then closes after a three-second delay, the same
                // sequence as the HomeFragment callback in OnCreate.
                GlobalBookerModel.Instance.Logout(() =>
                {
                    RunOnUiThread(() =>
                    {
                        StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                        Task.Delay(new TimeSpan(0, 0, 0, 3)).ContinueWith(t =>
                        {
                            CloseActivity();
                        });
                    });
                });
            }

            // The drawer is closed after every selection, including ones that start another
            // activity.
            _drawerLayout.CloseDrawers();
            return false;
        }

        public override void OnBackPressed()
        {
            // The fragment currently shown in the frame gets the first chance to handle back.
            Fragment currentFragment = SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);
            if (currentFragment is IBackButton backFragment)
            {
                backFragment.OnBackButtonClick();
                // This applies at once any fragment transaction the fragment queued, before this
                // method returns.
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // With an empty back stack, back clears the stack and returns, so the activity is not
            // finished by the back key.
            if (FragmentsManager.Instance.BackStackCount(this) == 0)
            {
                ClearBackStack();
                return;
            }

            base.OnBackPressed();
        }

        protected override void OnPause()
        {
            // This pairs with the subscription made in OnResume, so the split-payment handler is
            // never attached twice across resume cycles.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;

            // This arms the booking dialog check for the next OnResume.
            _checkActiveBookingOnResume = true;
            base.OnPause();

            // Location updates are stopped only when the activity is finishing. A plain pause
            // leaves them running.
            if (IsFinishing)
            {
                StopRequestingLocationUpdates();
            }
        }

        /// <summary>
        /// This public entry point lets other code clear this activity's fragment back stack
        /// through FragmentsManager.
        /// </summary>
        public void ClearBackStack()
        {
            FragmentsManager.Instance.ClearBackStack(this);
        }
    }
}
