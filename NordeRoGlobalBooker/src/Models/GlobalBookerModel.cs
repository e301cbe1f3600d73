/*
 * Holds the booking app's shared model state behind a private constructor, reached through
 * Instance. The constructor opens the app-data Realm file and runs its schema migrations. It then
 * restores the single stored rows of local settings, customer, taxi company, remote settings and
 * share settings, and creates the handler and runnable that drive booking status updates. Location
 * handling tracks the last fix and its time zone, and uses a winding-number test against the
 * host's boundary polygon to choose between home and roaming data. Setting LoginState to LoggedIn
 * sends the full set of home and roaming retrieval requests. OnCheckCanProcessRequest lets web
 * requests through, drops them or holds them back according to that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Com.Google.Maps.Android;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Push;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Networking;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Networking.GeocodeService;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google;
using NordeRo.GlobalBooker.Networking.GeocodeService.LORRIRIA;
using NordeRo.GlobalBooker.Networking.RoutingService.Google;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using Realms;
using Microsoft.CSharp.RuntimeBinder;
using NordeRo.GlobalBooker.Networking.RoutingService;
using Android.Util;

namespace NordeRo.GlobalBooker.Models
{
    public partial class GlobalBookerModel : IWebAPIRequest
    {
        /// <summary>
        /// _deferredRequestsLock guards _loginDeferredRequests in OnCheckCanProcessRequest, and
        /// _homeBoundariesLock guards the lazy one-time build of HomeSystemBoundaries in
        /// IsHomeLocation.
        /// </summary>
        private readonly object _deferredRequestsLock = new object();
        private readonly object _bookingHistoryLock = new object();
        private readonly object _homeBoundariesLock = new object();

        /// <summary>
        /// Stays null until a location is assigned, and the LastLocation getter substitutes the
        /// home city centre while it is null.
        /// </summary>
        private Android.Locations.Location _lastLocation;
        private StartupConfig _appConfig;

        /// <summary>
        /// Both are created in the constructor, and the runnable wraps ScheduleNextUpdate so it can
        /// be posted to this handler.
        /// </summary>
        private readonly Handler _bookingStatusUpdateHandler;
        private readonly Java.Lang.Runnable _bookingStatusUpdateRunnable;
        private GetStatusUpdateForBookingsRequest _homeStatusUpdateForBookingsRequest;
        private GetStatusUpdateForBookingsRequest _roamingStatusUpdateForBookingsRequest;

        private LoginState _loginState;
        /// <summary>
        /// Holds requests refused while a login is pending; for the request types listed in
        /// OnCheckCanProcessRequest, a new request matching the first queued one of its type is not
        /// queued.
        /// </summary>
        private readonly List<WebAPIRequest> _loginDeferredRequests = new List<WebAPIRequest>();

        private bool _inSessionError;
        /// <summary>
        /// The app-data Realm is opened once in the constructor, while the per-customer Realm is
        /// opened in InitializeCustomerRealm and is null until that succeeds.
        /// </summary>
        private readonly Realm _appDataRealm;
        private Realm _customerRealm;

        private GlobalBookerModel()
        {
            // The ddMMyyyyHHmm pattern gives twelve digits with no separators, day first and
            // minutes last.
            LogEventName = string.Format("{0:ddMMyyyyHHmm}", DateTime.Now);

            CreateNotificationChannel();

            // Assigning through the setter clears AccountDetails whenever the value changes, and
            // the LoggedOut branch of its switch does no further work.
            LoginState = LoginState.LoggedOut;
            // Both timestamps start at DateTime.MinValue, which is earlier than any real request
            // time.
            HomeServiceRequestTime = DateTime.MinValue;
            RoamingServiceRequestTime = DateTime.MinValue;

            string path = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Personal);
            string filename = Path.Combine(path, "appdata.realm");


            // With SchemaVersion 4, the migration callback runs for a stored file with a lower
            // version, and its steps are cumulative. A file at version 1 gets the <2, <3 and <4
            // blocks, while a file at version 3 gets only the <4 block.
            var config = new RealmConfiguration(filename)
            {
                SchemaVersion = 4,
                MigrationCallback = (Migration migration, ulong oldVersion) =>
                {
                    var bookings = migration.NewRealm.All<Booking>();
                    var appConfig = migration.NewRealm.All<AppConfiguration>();
                    for (int i = 0; i < bookings.Count(); i++)
                    {
                        Booking b = bookings.ElementAt(i);
                        if (oldVersion < 2)
                        {
                            b.BookingOwner = false;
                            b.IsSplitPayment = false;
                            b.SplitPaymentsJson = string.Empty;
                        }
                        if (oldVersion < 3)
                        {
                            b.TrackingContactsJson = string.Empty;
                        }
                    }
                    // The AppConfiguration fields are defaulted only when exactly one row exists;
                    // with zero rows or several rows, nothing is changed.
                    if (appConfig != null && appConfig.Count() == 1)
                    {
                        var appConfiguration = appConfig.First();
                        if (oldVersion < 2)
                        {
                            appConfiguration.SplitPayEnabled = false;
                            appConfiguration.TrackMyTaxiEnabled = false;
                        }
                        if (oldVersion < 4)
                        {
                            appConfiguration.DataFieldsEnabled = false;
                        }
                    }

                }
            };
            try
            {
                // If opening the Realm throws, the error is logged and thrown on, so the model is
                // never used without its store, settings, handler and runnable.
                _appDataRealm = Realm.GetInstance(config);
                // An existing LocalSettings is adopted only when exactly one row is stored.
                var localSettings = _appDataRealm.All<LocalSettings>();
                if (localSettings != null && localSettings.Count() == 1)
                    LocalSettings = localSettings.First();

                if (LocalSettings == null)
                {
                    // Adding the new object inside a write transaction makes it a managed Realm
                    // object, so later changes to LocalSettings happen on the stored row.
                    LocalSettings = new LocalSettings();
                    _appDataRealm.Write(() => { _appDataRealm.Add(LocalSettings, false); });
                }
                // This must run after the Realm is open, because it reads the cached singletons
                // from it.
                UnfreezeModelState();

                // A Handler built without a Looper binds to the calling thread's Looper, so the
                // constructor has to run on a thread that has one, such as the main thread.
                _bookingStatusUpdateHandler = new Handler();
                _bookingStatusUpdateRunnable = new Java.Lang.Runnable(ScheduleNextUpdate);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens a separate Realm file per customer in the personal folder, so a customer ID of 42
        /// gives a file named customer42. It is limited to booking-related classes and is at schema
        /// version 3, so its migration applies only the &lt;2 and &lt;3 booking defaults.
        /// </summary>
        private void InitializeCustomerRealm(string customerID)
        {
            string path = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Personal);
            string customerFilename = Path.Combine(path, $"customer{customerID}");

            var customerConfig = new RealmConfiguration(customerFilename)
            {
                ObjectClasses = new Type[]{ typeof(Booking), typeof(BookingAccount), typeof(NameIdentifierPair), typeof(BookingHistory), typeof(TimeZone), typeof(BookingLocation),
                typeof(AlternateAccount),typeof(BookingOptions),typeof(BookingPrice),typeof(Driver),typeof(BookingIdentifier),typeof(ServiceProvider),typeof(BookingFare),
                typeof(Address),typeof(GEOLocation),typeof(ActiveBookingPromoCodes),typeof(CustomerPromoCodes), typeof(PaybackCredit), typeof(PromotionCampaign)},
                SchemaVersion = 3,
                MigrationCallback = (Migration migration, ulong oldVersion) =>
                {
                    var bookings = migration.NewRealm.All<Booking>();
                    for (int i = 0; i < bookings.Count(); i++)
                    {
                        Booking b = bookings.ElementAt(i);
                        if (oldVersion < 2)
                        {
                            b.BookingOwner = false;
                            b.IsSplitPayment = false;
                            b.SplitPaymentsJson = string.Empty;
                        }
                        if (oldVersion < 3)
                        {
                            b.TrackingContactsJson = string.Empty;
                        }
                    }
                }
            };

            try
            {
                _customerRealm = Realm.GetInstance(customerConfig);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies the Customer, TaxiCompany, RemoteSettings and ShareSettings rows into their
        /// properties. Each is taken only when exactly one row of that type exists; otherwise the
        /// property keeps its current value.
        /// </summary>
        private void UnfreezeModelState()
        {
            var customer = _appDataRealm.All<Customer>();
            if (customer != null && customer.Count() == 1)
                Customer = customer.First();

            var taxi = _appDataRealm.All<TaxiCompanyDetails>();
            if (taxi != null && taxi.Count() == 1)
                TaxiCompany = taxi.First();

            var settings = _appDataRealm.All<DefaultAppSettings>();
            if (settings != null && settings.Count() == 1)
                RemoteSettings = settings.First();

            var shares = _appDataRealm.All<ShareAppSettings>();
            if (shares != null && shares.Count() == 1)
                ShareSettings = shares.First();
        }

        public static GlobalBookerModel Instance => Lazy.Value;

        #region Location

        public Location LastLocation
        {
            get
            {
                // Without a fix, a new Location is built on every read from
                // AppConfig.HomeCityCentre, so AppConfig must already be set. The provider string
                // is only a label.
                if (_lastLocation != null)
                    return _lastLocation;
                return new Location("LORRIRIALocationProvider")
                {
                    Longitude = AppConfig.HomeCityCentre.Longitude,
                    Latitude = AppConfig.HomeCityCentre.Latitude
                };
            }
            // The time zone is recomputed for the first non-null location, or when the new point
            // is over 10,000 metres from the previous one. For example, a move of 12 km updates it
            // and a move of 8 km does not. Assigning null clears the fix, so the next non-null
            // value counts as the first again.
            set
            {
                bool updateTimeZone = _lastLocation == null && value != null;
                if (!updateTimeZone && value != null)
                {
                    double distance = SphericalUtil.ComputeDistanceBetween(new LatLng(value.Latitude, value.Longitude),
                        new LatLng(_lastLocation.Latitude, _lastLocation.Longitude));
                    if (distance > 10000)
                        updateTimeZone = true;
                }
                _lastLocation = value;
                if (updateTimeZone)
                {
                    // After the assignment above, LastLocation returns _lastLocation, so both
                    // coordinates come from the new fix.
                    LastLocationTimeZone = Utils.Utils.Instance.GetTimeZone(new GEOLocation
                    {
                        Latitude = _lastLocation.Latitude,
                        Longitude = LastLocation.Longitude
                    });
                }

            }
        }

        public TimeZoneInfo LastLocationTimeZone
        {
            get; private set;
        }

        public bool IsLocationAvailable { get; set; }

        /// <summary>
        /// Returns false for null or invalid points. The boundary polygon is built once from
        /// HostDetails, using clones of its valid points only. If HostDetails has no boundaries,
        /// the list stays null, the check reports not-home, and the next call tries the build
        /// again.
        /// </summary>
        public bool IsHomeLocation(GEOLocation location)
        {
            if (location == null || !location.IsValidLocation())
                return false;

            lock (_homeBoundariesLock)
            {
                if (HomeSystemBoundaries == null && HostDetails?.HomeSystemBoundaries?.Count > 0)
                {
                    HomeSystemBoundaries = new List<GEOLocation>();
                    foreach (GEOLocation boundary in HostDetails.HomeSystemBoundaries)
                    {
                        if (boundary.IsValidLocation())
                            HomeSystemBoundaries.Add(boundary.Clone() as GEOLocation);
                    }

                    // The ring is closed for the winding test. For vertices A, B and C with C
                    // different from A, the list becomes A, B, C, A, so the edge from C back to A
                    // is also checked.
                    if (HomeSystemBoundaries.Count > 1)
                    {
                        GEOLocation first = HomeSystemBoundaries[0];
                        GEOLocation last = HomeSystemBoundaries[HomeSystemBoundaries.Count - 1];
                        if (Math.Abs(last.Latitude - first.Latitude) > 0 || Math.Abs(last.Longitude - first.Longitude) > 0)
                            HomeSystemBoundaries.Add(first);
                    }
                }
            }

            // A non-zero winding number means the point is inside, which also holds for non-convex
            // boundary shapes.
            return HomeSystemBoundaries != null && IsLocationInsidePolygon(location, HomeSystemBoundaries);
        }

        private bool IsLocationInsidePolygon(GEOLocation location, IList<GEOLocation> vertices)
        {
            return windingNumber_PnPoly(location, vertices) != 0;
        }

        /// <summary>
        /// This is a 2D cross product with longitude as x and latitude as y. The result is positive
        /// when P2 lies left of the line P0→P1, negative when right, and zero on the line. For P0
        /// (0,0), P1 (1,0) and P2 (0,1) as (lon,lat), the result is 1, meaning left.
        /// </summary>
        private static double isLeft(GEOLocation P0, GEOLocation P1, GEOLocation P2)
        {
            return (P1.Longitude - P0.Longitude) * (P2.Latitude - P0.Latitude) - (P2.Longitude - P0.Longitude) * (P1.Latitude - P0.Latitude);
        }

        /// <summary>
        /// Each edge V[i]→V[i+1] of a closed list is walked, counting upward crossings with P to
        /// the left as +1 and downward crossings with P to the right as −1. For the unit square
        /// (0,0),(1,0),(1,1),(0,1),(0,0), P at (0.5,0.5) gets +1 from the right edge, so it is
        /// inside. P at (2,0.5) gets 0, so it is outside.
        /// </summary>
        private static int windingNumber_PnPoly(GEOLocation P, IList<GEOLocation> V)
        {
            int windingNumber = 0;
            for (int i = 0; i < V.Count - 1; i++)
            {
                // Including the start latitude here but not the end latitude means a vertex
                // exactly at P's latitude is counted for only one of its two edges.
                if (V[i].Latitude <= P.Latitude)
                {
                    if (V[i + 1].Latitude > P.Latitude && isLeft(V[i], V[i + 1], P) > 0)
                        windingNumber++;
                }
                else if (V[i + 1].Latitude <= P.Latitude && isLeft(V[i], V[i + 1], P) < 0)
                {
                    windingNumber--;
                }
            }
            return windingNumber;
        }

        /// <summary>
        /// Tests whether a ray from the location toward increasing longitude crosses edge A–B.
        /// Edges wholly above, wholly below or wholly west of the point are rejected. Otherwise the
        /// edge's line is solved for the longitude at the point's latitude, and that longitude is
        /// compared with the point's.
        /// </summary>
        private bool RayCastIntersect(GEOLocation location, GEOLocation vertA, GEOLocation vertB)
        {
            double aY = vertA.Latitude;
            double bY = vertB.Latitude;
            double aX = vertA.Longitude;
            double bX = vertB.Longitude;
            double pY = location.Latitude;
            double pX = location.Longitude;

            if ((aY > pY && bY > pY) || (aY < pY && bY < pY) || (aX < pX && bX < pX))
                return false;

            double slope = (aY - bY) / (aX - bX);
            double intercept = -aX * slope + aY;
            double x = (pY - intercept) / slope;
            return x > pX;
        }
        #endregion

        #region AppConfig

        public bool BookAnotherRideDialogIsAlreadyShown { get; set; }

        public string HostRoamingURL
        {
            get { return HostDetails?.RoamingURL; }

        }
        public string HostHomeURL
        {
            get { return HostDetails?.HomeURL; }

        }

        public string ServiceHomeURL { get; set; }

        public string ServiceRoamingURL { get; set; }

        public string DefaultURL { get { return AppConfig?.DefaultUrl; } }

        public string DeviceID { get; set; }

        public string ThirdPartyDeviceID { get; set; }

       

        public string AppVersion { get; set; }

        public string AppTag { get; set; }

        public string LoginSessionToken { get; set; }

        public string SystemGroup { get { return AppConfig?.SystemGroup; } }

        public DefaultAppSettings RemoteSettings { get; set; }

        public BookingHistory BookingHistory { get; private set; }

        private List<GEOLocation> HomeSystemBoundaries { get; set; }

        public CustomerBookingDefaults HomeBookingDefaults { get; set; }

        public CustomerBookingDefaults RoamingBookingDefaults { get; set; }


        public ServiceProviderDetail ServiceProviderDetails { get; set; }
        public bool AccountReValidationRequired { get; private set; }

        public string SplitPaymentToken { get; set; }

        public string LogEventName { get; private set; }

        /// <summary>
        /// Returns the current local month as 1 to 12, so a month string of "07" gives 7.
        /// </summary>
        public int KeyVersion
        {
            get
            {
                var month = DateTime.Now.ToString("MM");
                return Convert.ToInt32(month);
            }
        }

        /// <summary>
        /// Chooses home providers when the last location, or the city-centre fallback, lies inside
        /// the home polygon. Otherwise, including when no boundaries are available, it chooses the
        /// roaming list.
        /// </summary>
        public IList<ServiceProviderDetails> ServiceProviderDetail
        {
            get
            {
                GEOLocation location = new GEOLocation
                {
                    Latitude = LastLocation?.Latitude ?? 0,
                    Longitude = LastLocation?.Longitude ?? 0,
                };
                return IsHomeLocation(location)
                    ? ServiceProviderDetails?.HomeServiceProviders
                    : ServiceProviderDetails?.RoamingServiceProviders;
            }
        }

        public RegisteredCards RegisteredCards { get; set; }

        public ServiceDetails HomeServiceDetails { get; set; }

        public ServiceDetails RoamingServiceDetails { get; set; }

        public AccountDetails AccountDetails { get; set; }

        private DateTime HomeServiceRequestTime { get; set; }

        private DateTime RoamingServiceRequestTime { get; set; }

        public TaxiCompanyDetails TaxiCompany { get; private set; }

        /// <summary>
        /// Returns null when the stored disclaimer's stamp equals the current configuration's
        /// stamp, meaning this version has already been stored. For stamps "A" and "A" the result
        /// is null; for "A" and "B" it is the current disclaimer text. With no stored disclaimer,
        /// the text is always returned.
        /// </summary>
        public string DisclaimerData
        {
            get
            {
                var storedDisclaimer = LORRIRIAStorageManager.Instance.Get<Disclaimer>(StorageKeys.Disclaimer);
                if (storedDisclaimer != null)
                {
                    if (string.CompareOrdinal(AppConfiguration?.DisclaimerDataStamp, storedDisclaimer.DataStamp) == 0)
                        return null;

                    return AppConfiguration?.Disclaimer;
                }

                return AppConfiguration?.Disclaimer;
            }
        }

        public StartupConfig AppConfig
        {
            get { return _appConfig; }
            // The event fires on every assignment, including a null value or the same instance
            // again.
            set { _appConfig = value; OnStartupConfigLoaded?.Invoke(this, value); }
        }

        public IGeocodeService HomeGeocodeService
        {
            get
            {
                // Until AppConfiguration is loaded, the class named in the startup config decides
                // the service. Any name other than the LORRIRIA service class, including an unknown
                // one, picks the Google service.
                if (AppConfiguration == null)
                {
                    Type type = Type.GetType(AppConfig.HomeGeocodeServiceClass);
                    return type == typeof(LORRIRIAGeocodeAddressService) ? new LORRIRIAGeocodeAddressService() : (IGeocodeService)new GoogleGeocodeAddressService();
                }
                // Once AppConfiguration is loaded, its DefaultHomePlacesProvider decides the
                // service, and each read creates a new service instance.
                return AppConfiguration.DefaultHomePlacesProvider == PlacesProvider.Lorriria ? new LORRIRIAGeocodeAddressService() : (IGeocodeService)new GoogleGeocodeAddressService();
            }
        }

        /// <summary>
        /// Each read creates a new instance, so callers that need one service for several calls
        /// should keep their own reference.
        /// </summary>
        public IGeocodeService RoamingGeocodeService => new GoogleGeocodeAddressService();

        public IRoutingService RoutingService => new GoogleRoutingService();
        #endregion

        #region Login
        /// <summary>
        /// Assigning the current value does nothing. A change clears AccountDetails, raises the
        /// transition events, then runs the work for the new state. OnRegistrationComplete fires
        /// only for InRegistration or Signup to LoggedIn, and OnLoggedIn only for LoggingIn to
        /// LoggedIn. A jump from LoggedOut to LoggedIn raises neither event.
        /// </summary>
        public LoginState LoginState { get => _loginState; set
            {
                if (_loginState != value)
                {
                    //clear account details.  Forces:
                    //new users to redo registration process
                    //log back in should trigger other methods to get account info
                    AccountDetails = null;

                    var oldLoginState = _loginState;
                    _loginState = value;

                    if (oldLoginState == LoginState.InRegistration ||
                        oldLoginState == LoginState.Signup)
                    {
                        if (_loginState == LoginState.LoggedIn)
                        {
                            OnRegistrationComplete?.Invoke(this, null);
                        }
                    }

                    if (oldLoginState == LoginState.LoggingIn && _loginState == LoginState.LoggedIn)
                    {
                        OnLoggedIn?.Invoke(this, null);
                    }

                    switch (_loginState)
                    {
                        case LoginState.LoggingIn:
                            break;
                        case LoginState.LoggingOut:
                            break;
                        case LoginState.OpenAuthLoggingIn:
                            break;
                        case LoginState.InvalidUserNamePassword:
                            break;
                        case LoginState.InvalidEmailPassword:
                            break;
                        case LoginState.IsNotRegistered:
                            break;
                        case LoginState.OpenAuthRegistrationRequired:
                            break;
                        case LoginState.Signup:
                            break;
                        // This branch reads RemoteSettings, AppConfiguration and AppConfig, plus
                        // Customer when push is enabled, so all of them must be loaded before
                        // LoggedIn is set. The push enable calls are not awaited.
                        case LoginState.LoggedIn:
                            //microsoft push notifications
                            if (!RemoteSettings.PushNotificationEnabled)
                            {
                                Push.SetEnabledAsync(false);
                                ConfigurePushNotifications(PushNotificationInstruction.Unregister);
                            }
                            else
                            {
                                Push.SetEnabledAsync(true);
                                SetAppCenterUserID(Customer.Email);
                                ConfigurePushNotifications(PushNotificationInstruction.Register);
                            }

                            LogMessage("Login Success", LogType.Information, null, true);
                            RegisteredCards = LORRIRIAStorageManager.Instance.Get<RegisteredCards>(StorageKeys.RegisteredCards);

                            // Home data is always requested, and the roaming counterparts only
                            // when AppConfiguration.RoamingEnabled is set.
                            RetrieveBookingDefaults(true);
                            if (AppConfiguration.RoamingEnabled)
                                RetrieveBookingDefaults(false);

                            GetServiceProviderDetails(true);
                            if (AppConfiguration.RoamingEnabled)
                            {
                                GEOLocation location = new GEOLocation
                                {
                                    Latitude = LastLocation?.Latitude ?? 0,
                                    Longitude = LastLocation?.Longitude ?? 0,
                                };

                                // Roaming provider details are also requested only when the
                                // current location lies outside the home polygon.
                                if (!IsHomeLocation(location))
                                    GetServiceProviderDetails(false);
                            }

                            RetrieveShareDetails();
                            if (AppConfiguration.RoamingEnabled)
                                RetrieveBookingHistory(false);
                            RetrieveBookingHistory(true);

                            CheckForActiveBookingsUpdate();

                            GetServiceDetails(AppConfig.HomeCityCentre, true);
                            RetrieveRemarks(true);
                            RetrieveHostConfiguration(true);

                            RetrieveFavorites(true);
                            RetrieveTrackMyTaxiContacts();
                            RetrieveCards(true);
                            if (AppConfiguration.RoamingEnabled)
                            {
                                RetrieveHostConfiguration(false);
                                RetrieveFavorites(false);
                                RetrieveCards(false);
                            }

                            // IgnoreAccountAuthenticationOnLogin acts once: it is reset after use,
                            // so the next login takes the GetCustomerAccountDetails(true) path
                            // again.
                            if (!IgnoreAccountAuthenticationOnLogin)
                            {
                                GetCustomerAccountDetails(true);
                            }
                            else
                            {
                                GetCustomerAccountDetails(false);
                                IgnoreAccountAuthenticationOnLogin = false;
                            }
                            break;
                        case LoginState.LoggedOut:
                            break;

                        case LoginState.InRegistration:
                            GetServiceDetails(AppConfig.HomeCityCentre, true);
                            break;
                        default:
                            // An unknown state throws only after _loginState has been changed and
                            // AccountDetails cleared.
                            throw new ArgumentOutOfRangeException();
                    }

                }
            }
        }

        void SetAppCenterUserID(string id)
        {
            AppCenter.SetUserId(id);
        }

        public HostDetails HostDetails { get; private set; }

        public AppConfiguration AppConfiguration { get; private set; }

        public LocalSettings LocalSettings { get; private set; }

        public HostConfiguration HostConfigurationHome { get; private set; }

        public HostConfiguration HostConfigurationRoaming { get; private set; }

        public Customer Customer { get; private set; }

        public Remarks HomeRemarks { get; private set; }
        public Remarks RoamingRemarks { get; private set; }

        public FavoriteLocations FavoriteLocations { get; private set; }

        public TrackMyTaxiContacts TrackMyTaxiContacts { get; private set; }

        public ActiveBookingPromoCodes ActiveBookingPromoCodes { get; private set; }

        public CustomerPromoCodes CustomerPromoCodes { get; private set; }

        public PaybackCredit PaybackCredit { get; private set; }

        public PromotionCampaign PromotionCampaign { get; private set; }

        /// <summary>
        /// Both filters compare names case-insensitively in the current culture. The result is null
        /// when FavoriteLocations or its list is null.
        /// </summary>
        public IList<FavoriteLocation> FavoriteHomeLocations =>
                FavoriteLocations?.HomeFavorites?.Where(fav => string.Compare(fav.Name, Consts.FavoriteHome, StringComparison.CurrentCultureIgnoreCase) != 0)
                    .Where(fav => string.Compare(fav.Name, Consts.FavoriteWork, StringComparison.CurrentCultureIgnoreCase) != 0).ToList();

        public IList<FavoriteLocation> FavoriteRoamingLocations =>
                FavoriteLocations?.RoamingFavorites?.Where(fav => string.Compare(fav.Name, Consts.FavoriteHome, StringComparison.CurrentCultureIgnoreCase) != 0)
                    .Where(fav => string.Compare(fav.Name, Consts.FavoriteWork, StringComparison.CurrentCultureIgnoreCase) != 0).ToList();

        /// <summary>
        /// The home favourites are searched first, then the roaming favourites, so a match in the
        /// home list wins.
        /// </summary>
        public FavoriteLocation HomeFavorite
        {
            get
            {
                FavoriteLocation home = FavoriteLocations?.HomeFavorites?.FirstOrDefault(fav =>
                    string.Compare(fav.Name, Consts.FavoriteHome, StringComparison.CurrentCultureIgnoreCase) == 0);
                return home ?? FavoriteLocations?.RoamingFavorites?.FirstOrDefault(fav =>
                           string.Compare(fav.Name, Consts.FavoriteHome, StringComparison.CurrentCultureIgnoreCase) == 0);
            }
        }
        public FavoriteLocation WorkFavorite
        {
            get
            {
                FavoriteLocation work = FavoriteLocations?.HomeFavorites?.FirstOrDefault(fav =>
                    string.Compare(fav.Name, Consts.FavoriteWork, StringComparison.CurrentCultureIgnoreCase) == 0);
                return work ?? FavoriteLocations?.RoamingFavorites?.FirstOrDefault(fav =>
                           string.Compare(fav.Name, Consts.FavoriteWork, StringComparison.CurrentCultureIgnoreCase) == 0);
            }
        }

        public ShareAppSettings ShareSettings { get; private set; }

        public bool IgnoreAccountAuthenticationOnLogin { get; private set; }

        public event EventHandler<object> OnStartupConfigLoaded;
        public event EventHandler<object> OnRegistrationComplete;
        public event EventHandler<object> OnLoggedIn;
        public event EventHandler AccountAuthenticationRequired;
        public event EventHandler AccountDetailsChanged;
        public event EventHandler<FavoriteLocations> FavoritesChanged;
        public event EventHandler<string> OnPromptForSplitPaymentBooking;
        public event EventHandler<string> OnLogonPromptForSplitPaymentBooking;
        public event EventHandler<SplitPaymentMessage> OnSplitPaymentBookingComplete;

        public Booking SplitBooking { get; set; }

        public Booking FinishedBooking { get; set; }
        #endregion

        public event EventHandler<IList<ServiceProviderDetails>> OnServiceProviderUpdated;

        #region Connection Errors And Retends
        /// <summary>
        /// LoggedIn and InRegistration let every request through, and so does SendWhenLoggedOut. In
        /// LoggedOut, InvalidUserNamePassword and LoggingOut the request is refused and not kept.
        /// In any other state, such as LoggingIn, Signup or InvalidEmailPassword, the request is
        /// refused but kept in the deferred list.
        /// </summary>
        public bool OnCheckCanProcessRequest(WebAPIRequest request)
        {
            if (LoginState == LoginState.LoggedIn || LoginState == LoginState.InRegistration)
                return true;
            if (request.SendWhenLoggedOut)
                return true;
            if (LoginState == LoginState.LoggedOut || LoginState == LoginState.InvalidUserNamePassword || LoginState == LoginState.LoggingOut)
                return false;
            lock (_deferredRequestsLock)
            {
                bool add = true;
                // Only the first queued request of the same runtime type is compared. If a type is
                // queued with RequestType A and then B, a new one with B is checked against A and
                // is queued.
                WebAPIRequest deferred = _loginDeferredRequests?.FirstOrDefault(deferredRequest =>
                    deferredRequest.GetType() == request.GetType());
                // Only these request types are deduplicated, and only when the RequestType also
                // matches. Any other type is queued again every time it arrives while login is
                // pending.
                if (deferred is Networking.CustomerApp.ServiceRequest ||
                    deferred is Networking.CustomerApp.GetServiceProviderDetailsRequest ||
                    deferred is Networking.AppSession.GetRemarksRequest ||
                    deferred is Networking.AppSession.GetHostConfigurationRequest ||
                    deferred is Networking.Customer.GetFavouritesRequest ||
                    deferred is Networking.Customer.TrackMyTaxiRetrievePhoneNumbersRequest ||
                    deferred is Networking.CreditCard.GetRequest ||
                    deferred is Networking.Customer.GetAccountDetailsRequest ||
                    deferred is Networking.AppSession.GetShareAppDetailsRequest)
                {
                    if (deferred.RequestType == request.RequestType)
                        add = false;
                }
                if (add)
                    _loginDeferredRequests?.Add(request);
            }
            return false;
        }

        public bool OnCheckCanRetryRequest(WebAPIRequest request)
        {
            // Retries are allowed while RetryCount is 0, 1 or 2, and stop once it reaches 3.
            return request.RetryCount < 3;
        }

        #endregion
    }
}
