using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Com.Google.Maps.Android;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.GeocodeService;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.ResponseData;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Utils;
using Exception = System.Exception;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Implements the map listener interfaces on the fragment itself, so camera, idle and
    /// location-button events arrive as the public methods near the end of the class. IBackButton
    /// lets the host route the back key to OnBackButtonClick.
    /// </summary>
    public class HomeFragment : Android.Support.V4.App.Fragment, IOnMapReadyCallback, GoogleMap.IOnCameraMoveListener,
                                GoogleMap.IOnCameraIdleListener, GoogleMap.IOnMyLocationButtonClickListener,
                                GoogleMap.IOnCameraMoveStartedListener, IBackButton
    {
        /// <summary>
        /// Looked up from the child fragment manager in OnCreateView. Its view is adjusted there
        /// before GetMapAsync hands control to OnMapReady.
        /// </summary>
        private SupportMapFragment _mapFragment;
        /// <summary>
        /// Set once by the constructor and read only in OnBackButtonClick, after the model has
        /// finished logging out.
        /// </summary>
        private readonly Action _onLogout;
        /// <summary>
        /// Stays null until OnMapReady runs. Code that can run earlier reaches it through ?. so it
        /// does nothing before the map exists.
        /// </summary>
        private GoogleMap _map;
        /// <summary>
        /// The booking being assembled on this screen. UpdateBookingWithPickup replaces or edits
        /// it, and OnClearBooking sets it to null after a booking is made. The carousel handlers
        /// return early while it is null.
        /// </summary>
        public BookingDetails CurBooking { get; private set; }
        /// <summary>
        /// Resolved from the customer's default tip identifier, for home pickups only.
        /// SetPaymentMethod puts it back on the booking when the rider switches back to card.
        /// </summary>
        public TipInfo DefaultTip { get; private set; }
        /// <summary>
        /// The last estimate accepted by UpdateEstimate. ResetEstimate, UpdateEstimate and UpdateUI
        /// (when there is no destination) clear it, and EstimatePressed reuses it when it is still
        /// set.
        /// </summary>
        public ServiceEstimateResponseData Estimate { get; private set; }
        private RelativeLayout _rootLayout;
        private LinearLayout _llPromotionAdLayout;
        private TextView _txtPromotionAdLabel;
        private LinearLayout _llPickupAddressDetails;
        private TextView _txtPickAddress;
        private View _addressSeparator;
        private LinearLayout _llShowDestination;
        private RelativeLayout _rlDestinationDetails;
        private TextView _txtDestinationAddress;
        /// <summary>
        /// Tapping this clears the destination. UpdateUI shows it only when a destination is
        /// optional.
        /// </summary>
        private FrameLayout _hideDestinationView;
        private ProgressBar _progressBar;
        /// <summary>
        /// Swapped with _progressBar: the pin shows when the map is still and no service lookup is
        /// running, and the spinner shows otherwise.
        /// </summary>
        private LocationPinView _imgUserLocation;
        private LinearLayout _btnLeftArrow;
        private RecyclerView _rvCarousel;
        private LinearLayout _btnRightArrow;
        private LinearLayout _btnBookNow;
        /// <summary>
        /// Alternates with _etaProgressBar. UpdateNearbyCars shows the spinner while a poll is
        /// pending and the label once a serviced result arrives.
        /// </summary>
        private TextView _lblEtaMins;
        private ProgressBar _etaProgressBar;
        private LinearLayout _btnBookLater;
        /// <summary>
        /// Shown instead of _llServicedAreaBookingOptions when the pickup is not serviced. The two
        /// rows are always toggled together in opposite states.
        /// </summary>
        private LinearLayout _llNonServicedAreaBookingOptions;
        private LinearLayout _btnNonServiced;
        private LinearLayout _llServicedAreaBookingOptions;
        /// <summary>
        /// Holds a reference to _bookingFeatures, so every rebuild mutates that list in place and
        /// then notifies the adapter.
        /// </summary>
        private CarousalCardAdapter _carousalCardAdapter;
        /// <summary>
        /// Used for reverse geocoding inside home boundaries and as the picker geocoder for home
        /// pickups.
        /// </summary>
        private IGeocodeService _homeGeocodeService;
        /// <summary>
        /// Stays null when roaming is disabled. OnCameraIdle then treats any spot outside home
        /// boundaries as non-serviced.
        /// </summary>
        private IGeocodeService _roamingGeocodeService;
        /// <summary>
        /// Written by OnCameraIdle from a reverse geocode and by the pickup picker from a chosen
        /// address. UpdateBookingWithPickup reads it to build the pickup.
        /// </summary>
        private object _bookingAddress;
        /// <summary>
        /// The latest service lookup for the pickup. UpdateBookingWithPickup compares a new result
        /// with it using Equals to decide whether the booking must be rebuilt.
        /// </summary>
        private ServiceDetails _serviceDetails;
        /// <summary>
        /// Chosen along with the customer defaults in UpdateBookingWithPickup: the home host
        /// configuration inside home boundaries, the roaming one outside. Fleet and car type
        /// lookups in this class go through it.
        /// </summary>
        private HostConfiguration _hostConfiguration;
        /// <summary>
        /// The poll loop runs only while this is true. OnResume and serviced pickups set it, and
        /// OnPause and non-serviced pickups clear it.
        /// </summary>
        private bool _checkNearbyCars = false;
        /// <summary>
        /// Created in OnMapReady on the UI thread. Any Post before then would use a null handler.
        /// </summary>
        private Android.OS.Handler _nearbyCarHandler;
        /// <summary>
        /// The single runnable the poll loop reposts. Because the same instance is always used,
        /// RemoveCallbacks in UpdateNearbyCars cancels every pending tick.
        /// </summary>
        private Java.Lang.Runnable _nearbyCarRunnable;
        private string _serviceFailureMessage;
        /// <summary>
        /// Remark choices built by SetRemarks. It is set to null for non-serviced pickups, cloned
        /// in RemarksPressed, and passed as is to ConfirmBookingFragment.
        /// </summary>
        private List<NameIdentifierPair> _remarks;
        /// <summary>
        /// The remark chosen together with a picked pickup address. Each rebuild of the pickup
        /// copies a clone of it onto the new BookingLocation.
        /// </summary>
        private NameIdentifierPair _selectedRemark;
        /// <summary>
        /// The list the carousel adapter draws. It is cleared and refilled in place and never
        /// reassigned after OnCreateView.
        /// </summary>
        private List<BookingFeature> _bookingFeatures;
        /// <summary>
        /// Starts true, so location updates recentre the map until the rider drags the map or picks
        /// an address.
        /// </summary>
        private bool _mapMoveByLocationButton = true;
        /// <summary>
        /// Minutes to the nearest vehicle. It starts at 15, is updated by each serviced poll, and
        /// is handed to ConfirmBookingFragment.
        /// </summary>
        private int _eta = 15;
        /// <summary>
        /// Guards _submittingBooking, which can be written from network callbacks as well as from
        /// the UI thread.
        /// </summary>
        private readonly object _bookingLock = new object();
        /// <summary>
        /// Set only to true, by the show-destination tap. UpdateUI reads it to keep the destination
        /// row open.
        /// </summary>
        private bool _showDestination;
        /// <summary>
        /// Set by the pickup picker just before it moves the camera, and consumed by the next
        /// OnCameraIdle.
        /// </summary>
        private bool _mapMoveBySearch;
        /// <summary>
        /// True from the moment CreateCurrentBooking sends a create request until its callback
        /// arrives, so a double tap does not send two requests.
        /// </summary>
        private bool _submittingBooking;
        /// <summary>
        /// The details screen opened from ConfirmBooking. It is set to null when that screen
        /// closes, and CreateCurrentBooking checks it so it does not add a second details screen.
        /// </summary>
        private BookingDetailsFragment _bookingDetailsFragment;
        /// <summary>
        /// Guards _canLoadDetails and the _bookingDetailsFragment check. Gate reads and writes can
        /// come from events on other threads as well as from the UI thread.
        /// </summary>
        private readonly object _bookingDetailsLock = new object();
        /// <summary>
        /// Gate for launching the status or details screen. Each launch path closes it first, and
        /// it reopens in OnResume, in OnCreateView, or when a details or summary screen closes.
        /// </summary>
        private bool _canLoadDetails;
        /// <summary>
        /// Maps a vehicle identifier to its marker. Entries are added in AddVehicleMarkerToMap,
        /// dropped in UpdateNearByVehicles, and cleared whenever the map is cleared.
        /// </summary>
        private Dictionary<string, Marker> _vehicleMarkers;
        /// <summary>
        /// Compared with the reason passed to OnCameraMoveStarted. It matches the value the map
        /// reports for a camera move started by a user gesture.
        /// </summary>
        private static int REASON_GESTURE = 1;
        /// <summary>
        /// Kept as a field so BindBookingFeatures and OnResume can reset its scroll tally after the
        /// list is rebuilt.
        /// </summary>
        private OnScrollListener _onScrollListener;
        /// <summary>
        /// Starts true. OnResume acts on it only once _map exists and then clears it, and
        /// OnClearBooking sets it again after a booking.
        /// </summary>
        private bool _performReverseGeocodeOnLoad = true;
        /// <summary>
        /// While true, OnCameraMove keeps the pickup label instead of blanking it, so a searched
        /// address stays visible while the rider drags the map.
        /// </summary>
        private bool _ignoreClearAddress;
        /// <summary>
        /// The last campaign received. The banner click reads it again, so a later update with ads
        /// disabled makes the stale label inert.
        /// </summary>
        private PromotionCampaignDetails _promotionCampaignDetails;
        /// <summary>
        /// Cleared whenever a new pickup is resolved. It is set after the place data form is
        /// filled, and passed to ConfirmBookingFragment.
        /// </summary>
        private bool _dataFieldsChecked;
        /// <summary>
        /// Starting at MinValue means the first CanLoadTripSummary check passes.
        /// </summary>
        private DateTime _lastTripSummaryLoadTime = DateTime.MinValue;
        private object _tripSummaryLock = new object();
        /// <summary>
        /// The most recent estimate request. The estimate callback compares its own request with
        /// this by reference, and the pickers cancel it before they open.
        /// </summary>
        private GetServiceEstimateRequest _estimateRequest;

        /// <summary>
        /// Rate gate for opening the trip summary. A true result stamps the current time, so a
        /// second request arriving right after the first gets false and only one summary is pushed.
        /// </summary>
        private bool CanLoadTripSummary
        {
            get
            {
                lock (_tripSummaryLock)
                {
                    // For example, with a first call at time t, a call at t plus 1.5 seconds sees
                    // 1.5, which is not above 2, and gets false. A call at t plus 2.5 seconds
                    // passes and moves the stamp forward.
                    var diff = (DateTime.UtcNow - _lastTripSummaryLoadTime).TotalSeconds;
                    if (diff > 2)
                    {
                        _lastTripSummaryLoadTime = DateTime.UtcNow;
                        return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Converts the remote setting from seconds to milliseconds for Handler.PostDelayed. For
        /// example, a setting of 20 gives 20000; a missing, zero or negative setting falls back to
        /// 15000 (15 s).
        /// </summary>
        private int NearbyCarsCheckInterval => (GlobalBookerModel.Instance.RemoteSettings?.NearestVehiclesUpdateIntervalSeconds > 0) ? (GlobalBookerModel.Instance.RemoteSettings?.NearestVehiclesUpdateIntervalSeconds * 1000).Value : 15000;

        /// <summary>
        /// True when there is no pickup yet, or when the car type holds the "-1" identifier, which
        /// this screen treats as the default or "any" car type.
        /// </summary>
        public bool IsDefaultCarType => CurBooking?.Pickup == null || string.CompareOrdinal(CurBooking?.CarType?.Identifier, "-1") == 0;

        /// <summary>
        /// BookingDefaults() returns null when the pickup is invalid. In that case this compares
        /// against a null payment method.
        /// </summary>
        public bool IsDefaultPaymentMethod => CurBooking?.PaymentMethod == BookingDefaults()?.PaymentMethod;

        /// <summary>
        /// A parameterless constructor is kept so the platform can recreate the fragment. When it
        /// is used, _onLogout stays null and logout simply does not call back.
        /// </summary>
        public HomeFragment() { }

        /// <summary>
        /// The host supplies the action to run after the rider confirms logout from the back-button
        /// prompt.
        /// </summary>
        public HomeFragment(Action onLogout)
        {
            _onLogout = onLogout;
        }

        /// <summary>
        /// Builds the view hierarchy, caches view references and wires every click handler. Setup
        /// that needs the map waits for OnMapReady, which GetMapAsync triggers later. Event
        /// subscriptions are made at the end, so the handlers find every view already assigned.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The roaming geocoder is only assigned when roaming is enabled. Everywhere else, a
            // null _roamingGeocodeService means roaming lookups are unavailable.
            _homeGeocodeService = GlobalBookerModel.Instance.HomeGeocodeService;
            if (GlobalBookerModel.Instance.AppConfiguration.RoamingEnabled)
            {
                _roamingGeocodeService = GlobalBookerModel.Instance.RoamingGeocodeService;
            }

            // Keyed by vehicle identifier so each poll can move existing markers instead of
            // re-adding them.
            _vehicleMarkers = new Dictionary<string, Marker>();

            // Inflated without a parent. The fragment manager attaches the returned view.
            var view = inflater.Inflate(Resource.Layout.HomeFragment, null);

            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            // The toolbar is optional in the layout. When it is missing, SetSupportActionBar
            // receives null.
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
            var actionBar = (Activity as AppCompatActivity).SupportActionBar;
            // Shows the home button, whose icon is replaced by the generated menu icon below.
            actionBar.SetDisplayHomeAsUpEnabled(true);
            // The menu icon is drawn at runtime at 75x75 in the configured colour, not loaded from
            // a drawable.
            var image = AppStyle.ImageOfMenuIcon(new RectF(0, 0, 75, 75), Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
            // The generated bitmap is wrapped with Resources so it is scaled for the display
            // density.
            actionBar.SetHomeAsUpIndicator(new BitmapDrawable(Resources, image));

            _llPromotionAdLayout = view.FindViewById<LinearLayout>(Resource.Id.llPromotionAdLayout);
            // Hidden until ShowHidePromotionCampaignDetails confirms an enabled, non-empty
            // campaign.
            _llPromotionAdLayout.Visibility = ViewStates.Gone;
            _txtPromotionAdLabel = view.FindViewById<TextView>(Resource.Id.txtPromotionAdLabel);
            _txtPromotionAdLabel.Click += (sender, args) =>
            {
                // Only opens the link when ads are still enabled and a URL exists. Tapping a stale
                // label after ads are turned off does nothing.
                if (!string.IsNullOrWhiteSpace(_promotionCampaignDetails?.PromotionCampaignURL) && _promotionCampaignDetails.PromotionAdsEnabled)
                {
                    var url = _promotionCampaignDetails?.PromotionCampaignURL;
                    if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                    {
                        url = $"http://{url}";
                    }
                    // ActionView hands the URL to whichever installed app handles it, outside this
                    // app.
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    StartActivity(intent);
                }
            };
            // Selected must be true for a marquee TextView to scroll its text.
            _txtPromotionAdLabel.Selected = true;
            _llPickupAddressDetails = view.FindViewById<LinearLayout>(Resource.Id.llPickupAddressDetails);
            _llPickupAddressDetails.Click += (sender, args) =>
            {
                // The geocoder is chosen from where the current pickup lies. A home pickup, or
                // roaming disabled, uses the home service; otherwise the roaming service is used.
                var isHome = GlobalBookerModel.Instance.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation);
                // The camera target gives the picker its starting point. It is null until the map
                // is ready.
                var location = new GEOLocation(_map?.CameraPosition?.Target);
                var isRoaming = GlobalBookerModel.Instance.AppConfiguration?.RoamingEnabled ?? false;
                // Any shown estimate and in-flight estimate request are dropped before the picker
                // opens, so a late response cannot land on an address the rider is about to
                // replace.
                ResetEstimate();
                _estimateRequest?.Cancel();
                // The final argument is the inverse of IsHomeBooking, evaluated when the picker
                // opens, not when it returns.
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                    new AddressSelectionFragment(location, CurBooking?.Pickup, true, true,
                                                 isRoaming ? isHome ? _homeGeocodeService : _roamingGeocodeService : _homeGeocodeService,
                                                 (BookingLocation bookingLocation, AddressSelectionFragment fragment) =>
                                                 {
                                                     // Tells OnCameraIdle to skip its reverse geocode for
                                                     // the camera move below. The picked address is
                                                     // authoritative, and geocoding the map centre would
                                                     // overwrite it.
                                                     _mapMoveBySearch = true;
                                                     if (CurBooking != null)
                                                     {
                                                         ResetEstimate();
                                                         // A new pickup invalidates any quoted or fixed
                                                         // price.
                                                         CurBooking.Price = new BookingPrice() {Type = BookingPriceType.None};
                                                     }
                                                     // The picker is removed before the camera moves, so
                                                     // the map is visible again when the move happens.
                                                     FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                     // The callback may arrive off the UI thread. The
                                                     // camera move, the label and the booking rebuild all
                                                     // touch views, so they are posted to the UI thread.
                                                     Activity?.RunOnUiThread(() =>
                                                     {
                                                         // Cleared so OnCameraMove may blank the label during
                                                         // the jump. It is set back to true once the picked
                                                         // text is shown, so later drags do not erase it.
                                                         _ignoreClearAddress = false;
                                                         CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                                                         // Uses the picked coordinates directly. The picked
                                                         // address must carry a GEOLocation.
                                                         builder.Target(new LatLng(bookingLocation.Address.GEOLocation.Latitude, bookingLocation.Address.GEOLocation.Longitude));
                                                         // Uses the configured zoom when it is positive,
                                                         // otherwise 15. The same rule appears in OnMapReady
                                                         // and UpdateCurrentLocation.
                                                         builder.Zoom((float)(GlobalBookerModel.Instance.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? GlobalBookerModel.Instance.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15));
                                                         CameraPosition cameraPosition = builder.Build();
                                                         CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
                                                         // MoveCamera (not AnimateCamera) is used so the idle
                                                         // event fires promptly and consumes the
                                                         // _mapMoveBySearch flag.
                                                         _map.MoveCamera(cameraUpdate);
                                                         // Stored as an Address clone so later edits in the
                                                         // picker do not change the booking. A null address
                                                         // becomes an empty Address rather than null, because
                                                         // UpdateBookingWithPickup calls GetType() on this
                                                         // field.
                                                         _bookingAddress = (bookingLocation?.Address != null) ? bookingLocation?.Address?.Clone() as Address : new Address();
                                                         // A remark with a blank name counts as no remark.
                                                         _selectedRemark = (string.IsNullOrWhiteSpace(bookingLocation?.Remark?.Name)) ? null : bookingLocation?.Remark?.Clone() as NameIdentifierPair;
                                                         _txtPickAddress.Text = (_bookingAddress as Address).HomeScreenAddress;
                                                         _ignoreClearAddress = true;
                                                         // Stops device location updates from pulling the
                                                         // camera away from the chosen pickup.
                                                         _mapMoveByLocationButton = false;
                                                         // The callback ignores the booking, message and
                                                         // bookable flag and refreshes the UI, which
                                                         // re-evaluates the destination row and buttons for
                                                         // the new pickup.
                                                         UpdateBookingWithPickup((booking, s, arg3) =>
                                                         {
                                                             UpdateUI();
                                                         });
                                                     });
                                                 },
                                                 (AddressSelectionFragment fragment) =>
                                                 {
                                                     FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                 },
                                                 !IsHomeBooking()));
            };
            _txtPickAddress = view.FindViewById<TextView>(Resource.Id.txtPickUpAddress);

            _addressSeparator = view.FindViewById<View>(Resource.Id.addressSeparator);

            _llShowDestination = view.FindViewById<LinearLayout>(Resource.Id.llShowDestination);
            // Hidden until UpdateUI decides, from the service settings, whether a destination is
            // optional.
            _llShowDestination.Visibility = ViewStates.Gone;
            _llShowDestination.Click += (sender, args) =>
            {
                // Remembers that the rider opened the destination row. UpdateUI keeps it visible
                // even while no destination is set.
                _showDestination = true;
                _llShowDestination.Visibility = ViewStates.Gone;
                _rlDestinationDetails.Visibility = ViewStates.Visible;
            };

            // Opens the same picker as the pickup row, but for the destination, with the same rule
            // for choosing the geocoder.
            _rlDestinationDetails = view.FindViewById<RelativeLayout>(Resource.Id.rlDestinationDetails);
            _rlDestinationDetails.Click += (sender, args) =>
            {
                var isHome = GlobalBookerModel.Instance.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation);
                var location = new GEOLocation(_map?.CameraPosition?.Target);
                var isRoaming = GlobalBookerModel.Instance.AppConfiguration?.RoamingEnabled ?? false;
                ResetEstimate();
                _estimateRequest?.Cancel();
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                    new AddressSelectionFragment(location, CurBooking?.Destination, false, false,
                                                 isRoaming ? isHome ? _homeGeocodeService : _roamingGeocodeService : _homeGeocodeService,
                                                 (BookingLocation bookingLocation, AddressSelectionFragment fragment) =>
                                                 {
                                                     // Destination changes clear the price and estimate
                                                     // before the new estimate is requested from the UI
                                                     // thread below.
                                                     if (CurBooking != null)
                                                     {
                                                         ResetEstimate();
                                                         // The picked location is stored as is; unlike the
                                                         // pickup, it is not cloned.
                                                         CurBooking.Destination = bookingLocation;
                                                         CurBooking.Price = new BookingPrice() { Type = BookingPriceType.None };
                                                     }
                                                     FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                     // UpdateUI runs first, so the destination text and
                                                     // button states reflect the new location before the
                                                     // estimate request starts.
                                                     Activity?.RunOnUiThread(() =>
                                                     {
                                                         UpdateUI();
                                                         UpdateEstimate();
                                                     });
                                                 },
                                                 (AddressSelectionFragment fragment) =>
                                                 {
                                                     FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                 },
                                                 !IsHomeBooking()));
            };
            // Hidden until UpdateUI shows it for a serviced pickup.
            _rlDestinationDetails.Visibility = ViewStates.Gone;
            _txtDestinationAddress = view.FindViewById<TextView>(Resource.Id.txtDestinationAddress);
            _hideDestinationView = view.FindViewById<FrameLayout>(Resource.Id.hideDestinationView);
            _hideDestinationView.Click += (sender, args) =>
            {
                // This handler runs only while a booking exists, because the hide control is
                // reachable only from the destination row, which UpdateUI hides when CurBooking is
                // null.
                CurBooking.Destination = null;
                // Clearing the destination makes any shown estimate meaningless. UpdateUI then
                // clears Estimate too, because the destination is now null.
                ResetEstimate();
                UpdateUI();
            };

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _imgUserLocation = view.FindViewById<LocationPinView>(Resource.Id.imgUserLocation);

            _llNonServicedAreaBookingOptions = view.FindViewById<LinearLayout>(Resource.Id.llNonServicedAreaBookingOptions);
            _btnNonServiced = view.FindViewById<LinearLayout>(Resource.Id.btnNonServiced);
            // A non-serviced area offers no booking. This button only explains why, in a dialog
            // with no action.
            _btnNonServiced.Click += (sender, args) =>
            {
                var warningsDialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.non_service_area),
                                                                 Resources.GetString(Resource.String.non_service_area_message),
                                                                 null);
                warningsDialogFragment.Show(FragmentManager, "Non Service Area Dialog");
            };

            _llServicedAreaBookingOptions = view.FindViewById<LinearLayout>(Resource.Id.llServicedAreaBookingOptions);
            _btnLeftArrow = view.FindViewById<LinearLayout>(Resource.Id.llLeftArrow);
            // The left arrow is shown only when the scroll tally is above zero, so this jump
            // always moves back to the start.
            _btnLeftArrow.Click += (sender, args) =>
            {
                // Scrolling to position 0 always lands at the first card, whatever the current
                // offset.
                _rvCarousel.SmoothScrollToPosition(0);
            };

            var leftArrow = view.FindViewById<ImageView>(Resource.Id.imgLeftArrow);
            // Both arrow images are drawn at runtime at 19x30 in the carousel highlight colour.
            var bitmapLeft = AppStyle.ImageOfLeftArrow(new RectF(0, 0, 19, 30),
                ContextCompat.GetColor(Application.Context, Resource.Color.carousalHighlightColor));
            leftArrow.SetImageBitmap(bitmapLeft);

            _rvCarousel = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.rvCourousal);

            _btnRightArrow = view.FindViewById<LinearLayout>(Resource.Id.llRightArrow);
            // The right edge coordinate is used as the scroll distance, so each tap advances by
            // about one visible width.
            _btnRightArrow.Click += (sender, args) =>
            {
                // Scrolls by one carousel width per tap. ScrollY is passed as the vertical delta,
                // and for this horizontal list it is normally 0.
                _rvCarousel.SmoothScrollBy(_rvCarousel.Right, _rvCarousel.ScrollY);
            };

            var rightArrow = view.FindViewById<ImageView>(Resource.Id.imgRightArrow);
            var bitmapRight = AppStyle.ImageOfRightArrow(new RectF(0, 0, 19, 30),
                ContextCompat.GetColor(Application.Context, Resource.Color.carousalHighlightColor));
            rightArrow.SetImageBitmap(bitmapRight);

            _btnBookNow = view.FindViewById<LinearLayout>(Resource.Id.btnBookNow);
            // The button may be disabled by EnableDisableButtons or UpdateUI, in which case this
            // handler does not fire.
            _btnBookNow.Click += (sender, args) =>
            {
                if (CurBooking != null)
                {
                    // "Book now" always means the next available vehicle from the current time.
                    // Book-later sets its own time in CreateFutureBooking.
                    CurBooking.RequestedDateType = BookingDateType.NextAvailable;
                    // The date is stamped here so later steps, such as the time zone lookup, see
                    // the moment of booking.
                    CurBooking.RequestedDateUTC = DateTime.UtcNow;
                    CreateBooking(false);
                }
            };

            _lblEtaMins = view.FindViewById<TextView>(Resource.Id.lblEtaMins);
            // Shows the ETA placeholder (_eta starts at 15) until the first nearby-vehicle poll
            // replaces it.
            _lblEtaMins.SetText(EtaDescription(_eta), TextView.BufferType.Spannable);

            _etaProgressBar = view.FindViewById<ProgressBar>(Resource.Id.etaProgressBar);

            _btnBookLater = view.FindViewById<LinearLayout>(Resource.Id.btnBookLater);
            // Unlike book-now, no date is set here. CreateFutureBooking opens its time picker from
            // the booking's current date and type.
            _btnBookLater.Click += (sender, args) =>
            {
                if (CurBooking != null)
                {
                    CreateBooking(true);
                }
            };

            // Builds the initial carousel from all configured features. BindBookingFeatures trims
            // it later, once a booking exists.
            var bookingFeatures = new List<BookingFeature>();
            // Features are cloned from configuration so the removals in BindBookingFeatures never
            // touch the shared configuration list.
            foreach (var bookingFeature in GlobalBookerModel.Instance.AppConfiguration?.BookingFeatures)
            {
                bookingFeatures.Add(bookingFeature.Clone() as BookingFeature);
            }
            // The adapter keeps this exact list instance. Later updates Clear and AddRange into it
            // rather than replacing it, so the adapter keeps seeing the same list.
            _bookingFeatures = bookingFeatures?.OrderBy(bf => bf.Order).ToList();
            // The Fragment method is passed as a delegate, so the adapter calls back into this
            // instance.
            _carousalCardAdapter = new CarousalCardAdapter(_bookingFeatures, Fragment);
            // A one-row horizontal grid, so cards scroll side by side.
            var layoutManager = new GridLayoutManager(Activity, 1) {Orientation = GridLayoutManager.Horizontal};
            _rvCarousel.SetLayoutManager(layoutManager);
            // The listener reports whether each arrow should show, based on the accumulated
            // horizontal scroll.
            _onScrollListener = new OnScrollListener(layoutManager,
                                                     (showLeftArrow, showRightArrow) =>
                                                     {
                                                         _btnLeftArrow.Visibility = showLeftArrow
                                                                                        ? ViewStates.Visible
                                                                                        : ViewStates.Gone;
                                                         _btnRightArrow.Visibility = showRightArrow
                                                                                         ? ViewStates.Visible
                                                                                         : ViewStates.Gone;
                                                     });
            _rvCarousel.AddOnScrollListener(_onScrollListener);
            _rvCarousel.SetAdapter(_carousalCardAdapter);
            _rvCarousel.SetItemAnimator(new DefaultItemAnimator());
            // Dividers follow the list orientation, so they separate cards side by side.
            var dividerItemDecoration = new DividerItemDecoration(_rvCarousel.Context, layoutManager.Orientation);
            _rvCarousel.AddItemDecoration(dividerItemDecoration);
#pragma warning disable CS0618
            // The compass view inside the map fragment is moved from the top to the bottom corner
            // with a 30 px margin. The views are found by fixed child ids.
            _mapFragment = ChildFragmentManager.FindFragmentById(Resource.Id.map) as SupportMapFragment;
            var view2 = _mapFragment.View.FindViewById(Int32.Parse("1")).Parent as View;
            var compassButton = view2.FindViewById(Int32.Parse("2"));
            var rlp = (RelativeLayout.LayoutParams)compassButton.LayoutParameters;
            // AddRule with 0 removes the top alignment, and -1 (RelativeLayout's true value) adds
            // bottom alignment. The margins are 30 px on the right and bottom.
            rlp.AddRule(LayoutRules.AlignParentTop, 0);
            rlp.AddRule(LayoutRules.AlignParentBottom, -1);
            rlp.SetMargins(0, 0, 30, 30);
#pragma warning restore CS0618

            // The rest of map setup happens in OnMapReady. _map stays null until then, and callers
            // guard with _map?.
            _mapFragment.GetMapAsync(this);

            (Activity as HomeActivity).OnClearBooking += OnClearBooking;
            (Activity as HomeActivity).OnLocationUpdate += OnLocationUpdate;
            // Opens the details gate, then immediately checks booking history. A rider with a
            // current booking is sent straight to the status screen.
            _canLoadDetails = true;
            OnBookingHistoryChanged(null, null);

            // These subscriptions are made per view creation and removed in OnDestroyView.
            GlobalBookerModel.Instance.OnPromptForSplitPaymentBooking += OnPromptForSplitPaymentBooking;
            GlobalBookerModel.Instance.OnLogonPromptForSplitPaymentBooking += OnOnLogonPromptForSplitPaymentBooking;
            // The fragment manager attaches the returned view to its container.
            return view;
        }

        /// <summary>
        /// Builds the ETA text with the number enlarged by 1.5x. For example, eta 5 gives "ETA
        /// 5MINS" (depending on the resources), with the span on "5". A value of 1 uses the
        /// singular resource.
        /// </summary>
        private SpannableString EtaDescription(int eta)
        {
            // Any eta above 1 uses the plural resource. The poll loop floors eta at 1, so 1 is the
            // only singular case it produces.
            var minsStr = Resources.GetString(eta > 1 ? Resource.String.mins : Resource.String.min).ToUpper();
            var etaStr = Resources.GetString(Resource.String.eta).ToUpper();
            // For example, eta 12 with resources ETA and MINS gives "ETA 12MINS".
            var combinedString = $"{etaStr} {eta}{minsStr}".ToUpper();
            // The span is placed at the first occurrence of the number's digits in the combined
            // text.
            var startIndexOfEta = combinedString.IndexOf($"{eta}", StringComparison.Ordinal);
            var etaLength = $"{eta}".Length;
            var spannableString = new SpannableString(combinedString.ToUpper());
            // The span covers indices 4 to 6 for "12". ExclusiveExclusive keeps text inserted at
            // either edge from growing.
            spannableString.SetSpan(new RelativeSizeSpan(1.5f), startIndexOfEta, startIndexOfEta + etaLength, SpanTypes.ExclusiveExclusive);

            return spannableString;
        }

        /// <summary>
        /// Shows a split-payment error, or opens the status screen for a pending split booking. The
        /// _canLoadDetails gate ensures only one status screen is launched, whichever screen is on
        /// top.
        /// </summary>
        private void OnPromptForSplitPaymentBooking(object sender, string errorMessage)
        {
            // Both branches apply the same gate-and-launch logic. The visibility check only
            // decides whether the visible-activity record is cleared first.
            if (FragmentsManager.Instance.IsHomeFragmentVisible(Activity as AppCompatActivity))
            {
                // The gate is read under the lock and released before the dialog or launch, so the
                // read and the later close are separate steps.
                lock (_bookingDetailsLock)
                {
                    if (!_canLoadDetails)
                    {
                        return;
                    }
                }

                // An error message shows a dialog and leaves the gate open. A later prompt can
                // still open the status screen.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    var dialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.split_payments), errorMessage, null);
                    dialogFragment.Show(FragmentManager, "Split Payment Error");
                }
                else if (GlobalBookerModel.Instance.SplitBooking != null)
                {
                    lock (_bookingDetailsLock)
                    {
                        // The gate is closed before StartActivity, so events that arrive while the
                        // activity is starting return early.
                        _canLoadDetails = false;
                    }
                    StartActivity(new Intent(Activity, typeof(BookingStatusActivity)));
                }
            }
            else
            {
                // When the home screen is not on top, the visible-activity record is cleared
                // before the gate is checked.
                FragmentsManager.Instance.ClearVisibleActivity();
                lock (_bookingDetailsLock)
                {
                    if (!_canLoadDetails)
                    {
                        return;
                    }
                }

                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    var dialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.split_payments), errorMessage, null);
                    dialogFragment.Show(FragmentManager, "Split Payment Error");
                }
                else if (GlobalBookerModel.Instance.SplitBooking != null)
                {
                    lock (_bookingDetailsLock)
                    {
                        _canLoadDetails = false;
                    }
                    StartActivity(new Intent(Activity, typeof(BookingStatusActivity)));
                }
            }
        }
        /// <summary>
        /// Handles the post-logon variant of the split-payment prompt by deferring to
        /// ShowSplitPayment after a delay.
        /// </summary>
        private void OnOnLogonPromptForSplitPaymentBooking(object sender, string errorMessage)
        {
            // After logon, the prompt waits 3 seconds before showing. The continuation runs on a
            // thread-pool thread, not the UI thread.
            Task.Delay(new TimeSpan(0, 0, 0, 3)).ContinueWith(t =>
            {
                ShowSplitPayment(errorMessage);
            });
        }

        /// <summary>
        /// Same gate-and-launch rule as OnPromptForSplitPaymentBooking, without the visibility
        /// check.
        /// </summary>
        private void ShowSplitPayment(string errorMessage)
        {
            // Same gate check as the other launch paths. A closed gate drops the prompt without
            // showing anything.
            lock (_bookingDetailsLock)
            {
                if (!_canLoadDetails)
                {
                    return;
                }
            }
            // A non-blank error takes priority over a pending split booking, and it does not close
            // the gate.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                var dialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.split_payments), errorMessage, null);
                dialogFragment.Show(FragmentManager, "Split Payment Error");
            }
            else if (GlobalBookerModel.Instance.SplitBooking != null)
            {
                lock (_bookingDetailsLock)
                {
                    _canLoadDetails = false;
                }
                StartActivity(new Intent(Activity, typeof(BookingStatusActivity)));
            }
        }
        /// <summary>
        /// Launches the status screen when any current booking exists. Runs at most once until
        /// _canLoadDetails is reopened, which happens in OnResume or when a details or summary flow
        /// closes.
        /// </summary>
        private void OnBookingHistoryChanged(object sender, EventArgs e)
        {
            // When home is not visible nothing happens; the event is not queued. OnCreateView
            // calls this once directly to catch bookings present at startup.
            if (FragmentsManager.Instance.IsHomeFragmentVisible(Activity as AppCompatActivity))
            {
                lock (_bookingDetailsLock)
                {
                    if (!_canLoadDetails)
                    {
                        return;
                    }
                }

                // A null history or list compares as false, so nothing launches.
                if (GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.Count > 0)
                {
                    lock (_bookingDetailsLock)
                    {
                        _canLoadDetails = false;
                    }
                    StartActivity(new Intent(Activity, typeof (BookingStatusActivity)));
                }
            }
        }

        /// <summary>
        /// Dropping CurBooking and setting _performReverseGeocodeOnLoad make the next OnResume
        /// rebuild the carousel and re-centre on the device location.
        /// </summary>
        private void OnClearBooking(object sender, EventArgs e)
        {
            // A booking that is already null is left alone, so _performReverseGeocodeOnLoad is not
            // set again.
            if (CurBooking != null)
            {
                CurBooking = null;
                // Both destination rows are hidden. UpdateUI shows them again once a new serviced
                // booking exists.
                _llShowDestination.Visibility = ViewStates.Gone;
                _rlDestinationDetails.Visibility = ViewStates.Gone;
                _performReverseGeocodeOnLoad = true;
            }
        }

        /// <summary>
        /// Device location only moves the camera while the rider is following the location button.
        /// A map gesture or an address search stops the following.
        /// </summary>
        private void OnLocationUpdate(object sender, EventArgs e)
        {
            // Either flag blocks following. _mapMoveBySearch is also set during a picked-address
            // jump, which keeps a location update from overriding it.
            if (_mapMoveBySearch || !_mapMoveByLocationButton)
            {
                return;
            }

            UpdateCurrentLocation();
        }

        /// <summary>
        /// Book buttons and the carousel follow the serviced result from UpdateBookingWithPickup.
        /// UpdateUI can change the book buttons again, depending on the destination rule.
        /// </summary>
        private void EnableDisableButtons(bool enable)
        {
            _rvCarousel.Enabled = enable;
            _btnBookNow.Enabled = enable;
            _btnBookLater.Enabled = enable;
        }

        /// <summary>
        /// Reopens both the nearby-vehicle polling flag and the details gate on every resume. The
        /// history subscription is paired with the unsubscribe in OnPause.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _checkNearbyCars = true;
            _canLoadDetails = true;
            // The subscription is added only when history exists at resume time. History created
            // later is not watched until the next resume.
            if (GlobalBookerModel.Instance.BookingHistory != null)
            {
                GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged += OnBookingHistoryChanged;
            }
            // Runs only after a booking was cleared (or on first load once the map exists). It
            // resets the carousel to the full configured feature set before recentring.
            if (_map != null && _performReverseGeocodeOnLoad)
            {
                // Features are cloned as in OnCreateView, so later removals do not touch the
                // configuration list.
                var bookingFeatures = new List<BookingFeature>();
                if (GlobalBookerModel.Instance.AppConfiguration?.BookingFeatures != null)
                {
                    foreach (var bookingFeature in GlobalBookerModel.Instance.AppConfiguration?.BookingFeatures)
                    {
                        bookingFeatures.Add(bookingFeature.Clone() as BookingFeature);
                    }
                }
                _bookingFeatures?.Clear();
                _bookingFeatures?.AddRange(bookingFeatures?.OrderBy(bf => bf.Order).ToList());
                // Removing views and resetting the scroll tally keeps the arrow state consistent
                // with the rebuilt list.
                _rvCarousel?.RemoveAllViews();
                _onScrollListener?.Reset();
                _carousalCardAdapter.NotifyDataSetChanged();
                _performReverseGeocodeOnLoad = false;
                // The camera animation ends in OnCameraIdle, which reverse-geocodes the new centre
                // and builds a fresh booking.
                UpdateCurrentLocation();
            }

            // A non-empty disclaimer shows a dialog on every resume.
            var disclaimerData = GlobalBookerModel.Instance.DisclaimerData;
            if (!string.IsNullOrWhiteSpace(disclaimerData))
            {
                var dialog = new DisclaimerDialogFragment();
                dialog.Show(FragmentManager, "disclaimer");
            }

            // A customer who has not accepted the terms and conditions is asked on every resume
            // until they accept them.
            if (GlobalBookerModel.Instance.Customer?.TermsAndConditionsAccepted == false)
            {
                new LORRIRIAAlertDialogWithTwoButtons(Resources.GetString(Resource.String.terms_and_conditions), GlobalBookerModel.Instance.AppConfiguration?.TermsAndConditions,
                                                      Resources.GetString(Resource.String.accept), Resources.GetString(Resource.String.cancel),
                                                      () => GlobalBookerModel.Instance.AcceptTermsAndConditions(null), null).Show(FragmentManager, "terms");
            }
        }

        /// <summary>
        /// Mirror of OnResume: it stops polling and removes the history subscription added there.
        /// </summary>
        public override void OnPause()
        {
            // Stops the poll loop. UpdateNearbyCars checks this flag and returns without
            // rescheduling.
            _checkNearbyCars = false;
            if (GlobalBookerModel.Instance.BookingHistory != null)
            {
                GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged -= OnBookingHistoryChanged;
            }
            base.OnPause();
        }

        /// <summary>
        /// Removes the model subscriptions made in OnCreateView. Without this, a recreated view
        /// would receive each prompt twice.
        /// </summary>
        public override void OnDestroyView()
        {
            GlobalBookerModel.Instance.OnPromptForSplitPaymentBooking -= OnPromptForSplitPaymentBooking;
            GlobalBookerModel.Instance.OnLogonPromptForSplitPaymentBooking -= OnOnLogonPromptForSplitPaymentBooking;
            base.OnDestroyView();
        }

        /// <summary>
        /// Configures listeners and controls, centres on the last known location, fetches the
        /// campaign for that spot, and starts the nearby-vehicle loop.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            // A null map leaves _map, the handler and the runnable unset, so later Post calls have
            // nothing to post to.
            if (googleMap == null)
            {
                return;
            }

            // Listeners are registered before the first camera move, so that move's idle event
            // reaches OnCameraIdle.
            _map = googleMap;
            _map.SetOnCameraIdleListener(this);
            _map.SetOnCameraMoveStartedListener(this);
            _map.SetOnCameraMoveListener(this);
            _map.SetOnMyLocationButtonClickListener(this);

            // Compass and tilt are off so the map stays flat and north-up under the fixed pickup
            // pin.
            googleMap.UiSettings.CompassEnabled = false;
            googleMap.UiSettings.TiltGesturesEnabled = false;
            googleMap.UiSettings.MyLocationButtonEnabled = true;
            // The my-location layer requires location permission to be granted before this runs.
            googleMap.MyLocationEnabled = true;

            var model = GlobalBookerModel.Instance;

            // LastLocation must already be set, because it is read without a null check.
            LatLng target = new LatLng(model.LastLocation.Latitude, model.LastLocation.Longitude);
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            builder.Target(target);
            builder.Zoom((float)(model.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? model.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15));
            CameraPosition cameraPosition = builder.Build();
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
            // This MoveCamera also fires OnCameraIdle, which reverse-geocodes the start position
            // and builds the first booking.
            googleMap.MoveCamera(cameraUpdate);

            // The campaign is looked up for the device location, not the camera target, and is not
            // refreshed when the pickup moves.
            model.RetrieveCampaignDetials(new GEOLocation() { Latitude = model.LastLocation.Latitude, Longitude = model.LastLocation.Longitude }, ShowHidePromotionCampaignDetails);

            // The handler is created here on the UI thread, so the runnable it posts runs on the
            // UI looper.
            _nearbyCarHandler = new Android.OS.Handler();
            _nearbyCarRunnable = new Java.Lang.Runnable(UpdateNearbyCars);
            // An immediate first tick. With no booking yet it finds no valid pickup and
            // reschedules itself.
            _nearbyCarHandler.Post(_nearbyCarRunnable);
        }

        /// <summary>
        /// Hides the banner when the details are null, ads are disabled, or the heading plus body
        /// is blank after trimming. Otherwise it shows the combined text.
        /// </summary>
        private void ShowHidePromotionCampaignDetails(PromotionCampaignDetails details)
        {
            _promotionCampaignDetails = details;
            // details?.PromotionAdsEnabled == false is the same test as checking the flag
            // directly, since null details were already handled.
            if (details == null || details?.PromotionAdsEnabled == false)
            {
                _llPromotionAdLayout.Visibility = ViewStates.Gone;
                return;
            }
            var advert = $"{details.PromotionCampaignHeading} {details.PromotionCampaignBody}".Trim();
            // By this point ads are enabled, so visibility depends only on whether the trimmed
            // text is blank.
            _llPromotionAdLayout.Visibility = string.IsNullOrWhiteSpace(advert) ? ViewStates.Gone : details.PromotionAdsEnabled ? ViewStates.Visible : ViewStates.Gone;
            // The text is set even when the banner stays hidden.
            _txtPromotionAdLabel.Text = advert;
        }

        /// <summary>
        /// Resolves service details for the current pickup and builds or updates CurBooking. The
        /// callback receives the booking, an optional failure message, and whether booking is
        /// possible.
        /// </summary>
        private void UpdateBookingWithPickup(Action<BookingDetails, string,bool> callbackAction)
        {
            // The spinner replaces the pin for the duration of the service lookup. The lookup
            // callback swaps them back.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Visible;
                _imgUserLocation.Visibility = ViewStates.Gone;
            });
            var model = GlobalBookerModel.Instance;

            // _bookingAddress holds either an Address (from geocoding or search) or a
            // BookingLocation. Both shapes are handled in this method.
            var address = _bookingAddress.GetType() == typeof (Address) ? (Address) _bookingAddress : ((BookingLocation) _bookingAddress).Address;
            // A new pickup must have its place data fields confirmed again before booking.
            _dataFieldsChecked = false;
            // The lookup is asynchronous. Everything below runs in its callback, which may arrive
            // off the UI thread.
            model.GetServiceDetails(address?.GEOLocation,
                                    false,
                                    details =>
                                    {
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            _progressBar.Visibility = ViewStates.Gone;
                                            _imgUserLocation.Visibility = ViewStates.Visible;
                                        });

                                        // The booking is rebuilt from scratch when the service
                                        // area changed or there is no booking yet. When the area
                                        // is unchanged, only the pickup is swapped on the existing
                                        // booking.
                                        if (!Equals(details, _serviceDetails) || CurBooking == null)
                                        {
                                            _serviceDetails = details;
                                            // Cleared first so the non-serviced path and any early
                                            // exit do not keep a booking from the old area.
                                            CurBooking = null;
                                            // Rebuild path. Everything set below belongs to the
                                            // fresh booking for the new area.
                                            if (details.IsServiced)
                                            {
                                                _llServicedAreaBookingOptions.Visibility = ViewStates.Visible;
                                                _llNonServicedAreaBookingOptions.Visibility = ViewStates.Gone;
                                                _checkNearbyCars = true;
                                                // Posting the runnable triggers an immediate poll.
                                                // The first thing UpdateNearbyCars does is remove
                                                // pending callbacks, so posts never stack.
                                                _nearbyCarHandler.Post(_nearbyCarRunnable);
                                                _serviceFailureMessage = string.Empty;
                                                // The default tip is recomputed below, only for home
                                                // pickups that have a tip default.
                                                DefaultTip = null;
                                                // Same construction as in the other branches: a bare
                                                // Address is wrapped as an address-type pickup, and
                                                // a BookingLocation is used as it stands.
                                                var bookingLocation = _bookingAddress.GetType() == typeof (Address)
                                                                          ? new BookingLocation()
                                                                          {
                                                                              Address = (Address) _bookingAddress,
                                                                              AddressType = LocationAddressType.Address
                                                                          }
                                                                          : (BookingLocation) _bookingAddress;
                                                // The picked remark travels with the pickup. It is
                                                // cloned so edits to the booking's remark leave
                                                // _selectedRemark unchanged.
                                                if (_selectedRemark != null)
                                                {
                                                    bookingLocation.Remark = _selectedRemark?.Clone() as NameIdentifierPair;
                                                }
                                                // A new booking starts as next-available.
                                                // CreateFutureBooking changes the type only when
                                                // book-later is used.
                                                CurBooking = new BookingDetails()
                                                {
                                                    Pickup = bookingLocation,
                                                    RequestedDateType = BookingDateType.NextAvailable
                                                };

                                                // The time zone arrives asynchronously and is
                                                // written onto whichever booking object exists at
                                                // that point.
                                                UpdateTimeZone();
                                                var isInHomeBoundaries = model.IsHomeLocation(CurBooking.Pickup?.Address?.GEOLocation);
                                                // Remark choices depend on the boundary, because
                                                // home and roaming have separate remark lists.
                                                SetRemarks((isInHomeBoundaries));
                                                // Home and roaming pickups use separate defaults and
                                                // host configurations. When there are no defaults,
                                                // the booking stays unbookable.
                                                var customerDefault = isInHomeBoundaries ? model.HomeBookingDefaults : model.RoamingBookingDefaults;
                                                if (customerDefault != null)
                                                {
                                                    _hostConfiguration = isInHomeBoundaries
                                                                             ? model.HostConfigurationHome
                                                                             : model.HostConfigurationRoaming;
                                                    FleetDetails defaultFleet = null;
                                                    CarType defaultCarType = null;
                                                    // Only fleets active in this area count. An empty or
                                                    // null result leads to the unbookable branch below.
                                                    var fleets = _serviceDetails.GetActiveFleetsForArea(_hostConfiguration.Fleets);
                                                    if (fleets?.Count > 0)
                                                    {
                                                        // The customer's default fleet and car type are kept
                                                        // only when the pair is active in this area.
                                                        defaultFleet = fleets?.FirstOrDefault(f => string.CompareOrdinal(f.Identifier, customerDefault?.FleetID) == 0);
                                                        if (defaultFleet != null)
                                                        {
                                                            defaultCarType = defaultFleet?.CarTypes?.FirstOrDefault(ct => string.CompareOrdinal(ct.Identifier,
                                                                                                                                                customerDefault?.CarTypeID) ==
                                                                                                                            0);
                                                        }
                                                        // When the default is unavailable here, the first
                                                        // active fleet and its default car type are used.
                                                        // The rider is told about the substitution only when
                                                        // the old car type has a name.
                                                        if (defaultCarType == null)
                                                        {
                                                            // Indexing is safe here because the enclosing check
                                                            // guarantees at least one fleet.
                                                            defaultFleet = fleets[0];
                                                            defaultCarType = defaultFleet?.DefaultCarType;
                                                            // The customer's configured fleet and car type are
                                                            // looked up only to name them in the message.
                                                            var cutomerFleet = _hostConfiguration.GetFleet(customerDefault?.FleetID);
                                                            var cutomerCarType = cutomerFleet?.FindCarType(customerDefault?.CarTypeID);
                                                            if (!string.IsNullOrWhiteSpace(cutomerCarType?.Name))
                                                            {
                                                                var title = Resources.GetString(Resource.String.car_type);
                                                                var message = string.Format(Resources.GetString(Resource.String.default_car_type_not_in_area),
                                                                                            cutomerCarType?.Name,
                                                                                            defaultCarType?.Name);
                                                                // Both buttons dismiss the dialog. Only the second
                                                                // saves a new default.
                                                                var dialog = new LORRIRIAAlertDialogWithTwoButtons(title, message,
                                                                                                              Resources.GetString(Resource.String.ok),
                                                                                                              Resources.GetString(Resource.String.ok_and_update_default),
                                                                                                              () =>
                                                                                                              {

                                                                                                              },
                                                                                                              () =>
                                                                                                              {
                                                                                                                  // "OK and update" stores the substituted fleet and
                                                                                                                  // car type as the new default for this boundary
                                                                                                                  // (home or roaming).
                                                                                                                  var newDefault = customerDefault?.Clone() as CustomerBookingDefaults;
                                                                                                                  // The clone keeps the model's defaults object
                                                                                                                  // unchanged until ChangeDefaults is called.
                                                                                                                  newDefault.CarTypeID = defaultCarType?.Identifier?.Clone() as string;
                                                                                                                  newDefault.FleetID = defaultFleet?.Identifier?.Clone() as string;
                                                                                                                  GlobalBookerModel.Instance.ChangeDefaults(newDefault, null, isInHomeBoundaries, (string s) => {});
                                                                                                              });
                                                                dialog.Show(FragmentManager, "Non Matching Car Type");
                                                            }
                                                        }
                                                        // checkPaymentType is false here because the payment
                                                        // method is chosen just below from the fleet
                                                        // settings.
                                                        SetBookingFleetAndCarType(defaultFleet, defaultCarType, false);
                                                        var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, defaultFleet?.Identifier) == 0);
                                                        // The customer's default payment method is used only
                                                        // when this fleet accepts it. Otherwise the fleet
                                                        // default is used. Both read .Value, so a missing
                                                        // fleet setting is not allowed for here.
                                                        var paymentMethodAvailable = fleetSetting?.PaymentMethods?.Any(pm => pm == customerDefault?.PaymentMethod) == true;
                                                        if (paymentMethodAvailable)
                                                        {
                                                            // For example, a customer default of Card with a
                                                            // fleet that accepts Cash and Card keeps Card. A
                                                            // fleet that accepts only Cash falls through to the
                                                            // fleet default.
                                                            CurBooking.PaymentMethod = (customerDefault?.PaymentMethod).Value;
                                                        }
                                                        else
                                                        {
                                                            CurBooking.PaymentMethod = (fleetSetting?.DefaultPaymentMethod).Value;
                                                        }
                                                        // Default tips apply only to home pickups.
                                                        if (isInHomeBoundaries)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(customerDefault?.TipID))
                                                            {
                                                                // When no tip matches the identifier, DefaultTip
                                                                // stays null and no tip is applied.
                                                                DefaultTip = _serviceDetails?.Tips?.FirstOrDefault(t => string.CompareOrdinal(t?.Identifier, customerDefault?.TipID) == 0);
                                                            }
                                                        }
                                                        // Tips only accompany card payments.
                                                        if (CurBooking.PaymentMethod == BookingPaymentMethod.Card && DefaultTip != null)
                                                        {
                                                            CurBooking.Tip = DefaultTip;
                                                        }
                                                        EnableDisableButtons(true);
                                                        // The bookable case. The caller's UI refresh then
                                                        // runs UpdateUI.
                                                        callbackAction?.Invoke(CurBooking, null, true);
                                                    }
                                                    else
                                                    {
                                                        // Reached when there are no active fleets for the
                                                        // area. Booking buttons stay disabled.
                                                        EnableDisableButtons(false);
                                                        callbackAction?.Invoke(CurBooking, null, false);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Non-serviced rebuild. The booking keeps only the
                                                // pickup and the next-available type, with no fleet
                                                // or payment method.
                                                _llServicedAreaBookingOptions.Visibility = ViewStates.Gone;
                                                _llNonServicedAreaBookingOptions.Visibility = ViewStates.Visible;
                                                _checkNearbyCars = false;
                                                // Remarks are dropped for non-serviced areas. The
                                                // booking is still built so the pickup is retained.
                                                _remarks = null;
                                                var bookingLocation = _bookingAddress.GetType() == typeof (Address)
                                                                          ? new BookingLocation()
                                                                          {
                                                                              Address = (Address) _bookingAddress,
                                                                              AddressType = LocationAddressType.Address
                                                                          }
                                                                          : (BookingLocation) _bookingAddress;
                                                if (_selectedRemark != null)
                                                {
                                                    bookingLocation.Remark = _selectedRemark?.Clone() as NameIdentifierPair;
                                                }
                                                CurBooking = new BookingDetails()
                                                {
                                                    Pickup = bookingLocation,
                                                    RequestedDateType = BookingDateType.NextAvailable
                                                };

                                                // Only this branch passes
                                                // details.ServiceFailureMessage to the callback.
                                                // Every other branch passes null.
                                                EnableDisableButtons(false);
                                                // Only this path passes the service failure message
                                                // to the callback.
                                                callbackAction?.Invoke(CurBooking, details.ServiceFailureMessage, false);
                                            }
                                        }
                                        else
                                        {
                                            // Unchanged area. The existing booking keeps its
                                            // fleet, car type, payment and tip, and only the
                                            // pickup changes.
                                            if (details?.IsServiced == true)
                                            {
                                                _llServicedAreaBookingOptions.Visibility = ViewStates.Visible;
                                                _llNonServicedAreaBookingOptions.Visibility = ViewStates.Gone;
                                                _checkNearbyCars = true;
                                                // The repost brings the next poll forward so the ETA
                                                // reflects the moved pickup.
                                                _nearbyCarHandler.Post(_nearbyCarRunnable);
                                                _serviceFailureMessage = string.Empty;
                                                var bookingLocation = _bookingAddress.GetType() == typeof (Address)
                                                                          ? new BookingLocation()
                                                                          {
                                                                              Address = (Address) _bookingAddress,
                                                                              AddressType = LocationAddressType.Address
                                                                          }
                                                                          : (BookingLocation) _bookingAddress;
                                                if (_selectedRemark != null)
                                                {
                                                    // Unlike the other branches, _selectedRemark is
                                                    // dereferenced directly here; the enclosing check
                                                    // already excludes null.
                                                    bookingLocation.Remark = _selectedRemark.Clone() as NameIdentifierPair;
                                                }
                                                CurBooking.Pickup = bookingLocation;
                                                EnableDisableButtons(true);
                                                // With an unchanged area, an existing valid
                                                // destination is re-estimated against the new
                                                // pickup.
                                                if (CurBooking.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
                                                {
                                                    UpdateEstimate();
                                                }
                                                callbackAction?.Invoke(CurBooking, null, true);
                                            }
                                            else
                                            {
                                                // Unchanged area reported as not serviced. The
                                                // booking stays, but the tip and fixed price are
                                                // removed.
                                                _llServicedAreaBookingOptions.Visibility = ViewStates.Gone;
                                                _llNonServicedAreaBookingOptions.Visibility = ViewStates.Visible;
                                                _checkNearbyCars = false;
                                                _remarks = null;
                                                if (CurBooking != null)
                                                {
                                                    // A non-serviced pickup loses its tip and fixed
                                                    // price, while the rest of the booking is kept.
                                                    CurBooking.Tip = null;
                                                    CurBooking.FixedPriceEnabled = false;
                                                    var bookingLocation = _bookingAddress.GetType() == typeof (Address)
                                                                              ? new BookingLocation()
                                                                              {
                                                                                  Address = (Address) _bookingAddress,
                                                                                  AddressType = LocationAddressType.Address
                                                                              }
                                                                              : (BookingLocation) _bookingAddress;
                                                    if (_selectedRemark != null)
                                                    {
                                                        bookingLocation.Remark = _selectedRemark?.Clone() as NameIdentifierPair;
                                                    }
                                                    CurBooking.Pickup = bookingLocation;
                                                }
                                                EnableDisableButtons(false);
                                                callbackAction?.Invoke(CurBooking, null, false);
                                            }
                                        }
                                    });
        }

        /// <summary>
        /// Uses the current time for next-available bookings, otherwise the requested time, so the
        /// zone offset matches the booking moment.
        /// </summary>
        private void UpdateTimeZone()
        {
            // Pickup.Address.GEOLocation is read without null checks, so the pickup must be fully
            // set before this runs.
            Utils.Utils.Instance.GetTimeZone(CurBooking.Pickup.Address.GEOLocation,
                                             CurBooking.RequestedDateType == BookingDateType.NextAvailable
                                                 ? DateTime.UtcNow
                                                 : CurBooking.RequestedDateUTC.Value,
                                             zone =>
                                             {
                                                 CurBooking.TimeZoneInfo = zone;
                                             });
        }

        /// <summary>
        /// Re-enables location following and recentres. Returning true tells the map the click was
        /// handled, so it does not do its own camera move.
        /// </summary>
        public bool OnMyLocationButtonClick()
        {
            _mapMoveByLocationButton = true;
            // Following is re-enabled before the animation starts, so location updates keep the
            // map on the device afterwards.
            return UpdateCurrentLocation();
        }

        /// <summary>
        /// Animates the map, once it is ready, to the last known location at the configured zoom (15
        /// when it is unset). Always returns true.
        /// </summary>
        private bool UpdateCurrentLocation()
        {
            var model = GlobalBookerModel.Instance;
            // The target is the last known location held by the model, not a fresh location fix.
            LatLng target = new LatLng(model.LastLocation.Latitude, model.LastLocation.Longitude);
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            builder.Target(target);
            builder.Zoom((float)(model.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? model.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15));
            CameraPosition cameraPosition = builder.Build();
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
            // AnimateCamera reports a non-gesture start reason, so OnCameraMoveStarted leaves
            // following on. The animation ends in OnCameraIdle and a new reverse geocode.
            _map?.AnimateCamera(cameraUpdate);
            return true;
        }

        /// <summary>
        /// Self-rescheduling poll. It removes pending posts first, so extra Post calls only bring
        /// the next poll forward.
        /// </summary>
        private void UpdateNearbyCars()
        {
            _nearbyCarHandler.RemoveCallbacks(_nearbyCarRunnable);
            if (!_checkNearbyCars)
            {
                return;
            }
            var model = GlobalBookerModel.Instance;
            // The spinner replaces the ETA label while the request is pending.
            Activity?.RunOnUiThread(() =>
            {
                _etaProgressBar.Visibility = ViewStates.Visible;
                _lblEtaMins.Visibility = ViewStates.Gone;
            });

            // This also writes the progress bar directly, so the runnable is expected to run on
            // the UI thread.
            _etaProgressBar.Visibility = ViewStates.Visible;

            GEOLocation location = null;

            // Without a pickup, location stays null and the tick only reschedules.
            if (CurBooking?.Pickup != null)
            {
                // A cloned location is polled, so pickup edits during the request do not change
                // what is queried.
                location = CurBooking.Pickup?.Address?.GEOLocation?.Clone() as GEOLocation;

            }
            // With no valid pickup, the loop keeps ticking without a request.
            if (location == null || !location.IsValidLocation())
            {
                _nearbyCarHandler.PostDelayed(_nearbyCarRunnable, NearbyCarsCheckInterval);
                return;
            }

            // The two null arguments are passed as they stand. The callback receives the serviced
            // flag, the ETA in minutes and the vehicle list.
            model.RetrieveNearestVehicles(location,
                                          null,
                                          null,
                                          data =>
                                          {
                                              // A null result counts as not serviced and clears
                                              // the map.
                                              if (data?.IsServiced ?? false)
                                              {
                                                  Activity?.RunOnUiThread(() =>
                                                  {
                                                      _etaProgressBar.Visibility = ViewStates.Gone;
                                                      // The ETA is truncated to whole minutes and floored
                                                      // at 1, so 0.4 minutes shows as 1 MIN.
                                                      _eta = (int) data.NearestVehicleInMinutes;
                                                      if (_eta < 1)
                                                      {
                                                          _eta = 1;
                                                      }
                                                      _lblEtaMins.SetText(EtaDescription(_eta), TextView.BufferType.Spannable);
                                                      _lblEtaMins.Visibility = ViewStates.Visible;

                                                      // A serviced result without a vehicle list clears
                                                      // all markers. Map.Clear also removes every other
                                                      // marker on the map.
                                                      if (data?.Vehicles == null)
                                                      {
                                                          _map?.Clear();
                                                          _vehicleMarkers?.Clear();
                                                          return;
                                                      }
                                                      // Stale markers are removed first, then known
                                                      // vehicles move and new ones are added.
                                                      UpdateNearByVehicles(data.Vehicles);
                                                      if (data?.Vehicles?.Count > 0)
                                                      {
                                                          foreach (var vehicleDetails in data?.Vehicles)
                                                          {
                                                              // With an empty dictionary no lookup is needed, and
                                                              // every vehicle goes straight to
                                                              // AddVehicleMarkerToMap.
                                                              if (_vehicleMarkers?.Count > 0)
                                                              {
                                                                  if (_vehicleMarkers?.ContainsKey(vehicleDetails.Identifier) ?? false)
                                                                  {
                                                                      // Known vehicles are moved in place, which avoids
                                                                      // redrawing their icons.
                                                                      UpdateVehicleOnMap(
                                                                          vehicleDetails.GEOLocation.Latitude,
                                                                          vehicleDetails.GEOLocation.Longitude,
                                                                          _vehicleMarkers[vehicleDetails.Identifier]);
                                                                      continue;
                                                                  }
                                                              }

                                                              // This loop already runs on the UI thread, so the
                                                              // RunOnUiThread inside AddVehicleMarkerToMap runs at
                                                              // once, and the dictionary entry exists before the
                                                              // next vehicle is checked.
                                                              AddVehicleMarkerToMap((vehicleDetails?.GEOLocation?.Latitude).Value,
                                                                                    (vehicleDetails?.GEOLocation?.Longitude).Value,
                                                                                    vehicleDetails?.Identifier);
                                                          }
                                                      }
                                                  });
                                              }
                                              else
                                              {
                                                  // When the area is not serviced, the whole map
                                                  // overlay is cleared, and the marker dictionary
                                                  // with it.
                                                  Activity?.RunOnUiThread(() =>
                                                  {
                                                      _map?.Clear();
                                                      _vehicleMarkers?.Clear();
                                                  });
                                              }
                                          });
            // The next poll is scheduled before the response arrives, so a slow response can
            // overlap the next poll.
            _nearbyCarHandler.PostDelayed(_nearbyCarRunnable, NearbyCarsCheckInterval);
        }

        /// <summary>
        /// Builds the remark choices: [None, customer remarks...]. With free-form remarks allowed a
        /// blank free-form slot goes first. RemarksPressed relies on that blank first slot.
        /// </summary>
        private void SetRemarks(bool isHome)
        {
            // ToList takes a snapshot of the model's list, so later model changes do not alter
            // this list.
            var customerRemarks = isHome ? GlobalBookerModel.Instance.HomeRemarks?.Pickup?.ToList() : GlobalBookerModel.Instance.RoamingRemarks?.Pickup?.ToList();
            var defaults = isHome ? GlobalBookerModel.Instance.HomeBookingDefaults : GlobalBookerModel.Instance.RoamingBookingDefaults;
            if (_remarks == null)
            {
                _remarks = new List<NameIdentifierPair>();
            }
            // The list is cleared in place, because it is reused between rebuilds.
            _remarks.Clear();
            // "MTICLEARREMARK" is the identifier that marks the None choice.
            _remarks.Add(new NameIdentifierPair() {Identifier = "MTICLEARREMARK", Name = Resources.GetString(Resource.String.none)});
            // The model's remark objects are added without cloning. RemarksPressed clones them
            // before anything edits them.
            if (customerRemarks != null)
            {
                foreach (var pair in customerRemarks)
                {
                    _remarks.Add(pair);
                }
            }
            if (defaults?.AllowFreeFormRemarks == true)
            {
                // For example, customer remarks A and B with free-form allowed give [blank, None,
                // A, B]; without free-form they give [None, A, B].
                _remarks.Insert(0, new NameIdentifierPair() {Identifier = string.Empty, Name = string.Empty});
            }
        }

        /// <summary>
        /// Applies a fleet and car type to the booking. When either changes, it re-estimates and,
        /// when asked, checks that the current payment method is still allowed.
        /// </summary>
        private void SetBookingFleetAndCarType(FleetDetails fleet, CarType carType, bool checkPaymentType)
        {
            // There is nothing to attach the fleet to, so a call before a booking exists is
            // ignored.
            if (CurBooking == null)
            {
                return;
            }
            var fleetOrCarTypeChanged = false;
            // Both null means "any", which clears the fleet and car type.
            if (fleet == null && carType == null)
            {
                fleetOrCarTypeChanged = true;
                CurBooking.CarType = null;
                CurBooking.Fleet = null;
            }
            else
            {
                // Only the identifiers of the passed objects are used. Names come from the host
                // configuration, so stale copies from a dialog still resolve to current data.
                var selectedFleet = _hostConfiguration?.GetFleet(fleet?.Identifier);
                var selectedCarType = selectedFleet?.FindCarType(carType?.Identifier);
                // Copies are made only when the identifier differs, so re-selecting the same car
                // type does not reset the price.
                if (string.CompareOrdinal(CurBooking?.CarType?.Identifier, selectedCarType?.Identifier) != 0)
                {
                    fleetOrCarTypeChanged = true;
                    CurBooking.CarType = new NameIdentifierPair()
                    {
                        Identifier = selectedCarType?.Identifier?.Clone() as string,
                        Name = selectedCarType?.Name?.Clone() as string
                    };
                }
                // The fleet is compared separately from the car type, so switching car type within
                // the same fleet keeps the fleet and its preferred-service settings.
                if (string.CompareOrdinal(CurBooking?.Fleet?.Identifier, selectedFleet?.Identifier) != 0)
                {
                    fleetOrCarTypeChanged = true;
                    CurBooking.Fleet = new NameIdentifierPair()
                    {
                        Identifier = selectedFleet?.Identifier?.Clone() as string,
                        Name = selectedFleet?.Name?.Clone() as string
                    };
                    // Preferred-service fields are updated only when fleet settings exist.
                    // Otherwise they keep the previous fleet's values.
                    if (_serviceDetails?.FleetSettings != null)
                    {
                        var fs = _serviceDetails?.FleetSettings?.FirstOrDefault(f => string.CompareOrdinal(f.Identifier, selectedFleet?.Identifier) == 0);
                        // A preferred-service opt-in survives a fleet change only when the new
                        // fleet shows the same message the rider agreed to.
                        if (CurBooking.IsPreferredService)
                        {
                            if (string.CompareOrdinal(CurBooking.PreferredServiceMessage, fs?.PreferredServiceMessage) != 0)
                            {
                                CurBooking.IsPreferredService = false;
                            }
                        }
                        // The new fleet's message replaces the old one, so a later comparison uses
                        // the message the rider would see now.
                        CurBooking.PreferredServiceMessage = fs?.PreferredServiceMessage?.Clone() as string;
                        CurBooking.PreferredServiceEnabled = fs?.PreferredServiceEnabled ?? false;
                    }
                }
            }

            // Follow-up work runs only for a real change to a concrete fleet and car type, not for
            // "any".
            if (fleetOrCarTypeChanged && carType != null && fleet != null)
            {
                // An estimate needs both ends of the trip, so without a destination only the price
                // reset and estimate are skipped.
                if (CurBooking.Pickup != null && CurBooking.Destination != null)
                {
                    // The price changes with the car type, so a fixed price is reset and a new
                    // estimate is requested.
                    CurBooking.Price?.ResetFixedPrice(true);
                    UpdateEstimate();
                }
                // A None payment method skips the check, because there is no choice to invalidate.
                if (checkPaymentType && CurBooking.PaymentMethod != BookingPaymentMethod.None)
                {
                    var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, fleet?.Identifier) == 0);

                    // A missing fleet setting makes this false, so the dialog shows and
                    // SetPaymentMethod reads .Value of the missing default.
                    var paymentMethodAvailable = fleetSetting?.PaymentMethods?.Any(pm => pm == CurBooking.PaymentMethod) == true;
                    if (!paymentMethodAvailable)
                    {
                        Activity?.RunOnUiThread(() =>
                        {
                            _progressBar.Visibility = ViewStates.Gone;

                            var reasonFormat = Resources.GetString(Resource.String.invalid_payment_method_for_cartype);
                            // The message names the rejected method and the replacement, using
                            // fleet labels where available.
                            var reason = string.Format(reasonFormat,  PaymentMethodName((CurBooking?.PaymentMethod).Value),  PaymentMethodName((fleetSetting?.DefaultPaymentMethod).Value));

                            var dialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.payment_type), reason, () => { });
                            dialogFragment.Show(FragmentManager, "VerifyPromoCode");
                        });
                        
                        // An unsupported payment method falls back to the fleet default after the
                        // rider is told. SetPaymentMethod then rebinds the features.
                        SetPaymentMethod((fleetSetting?.DefaultPaymentMethod).Value);
                    }
                    else
                    {
                        UpdateUI();
                    }
                }
                else
                {
                    UpdateUI();
                }
                // Polls again at once so the ETA reflects the new car type.
                _nearbyCarHandler.Post(_nearbyCarRunnable);
            }
        }

        /// <summary>
        /// No-op when the method is unchanged. Leaving card payment drops the tip and preferred
        /// service. Returning to card on a home pickup restores the default tip.
        /// </summary>
        private void SetPaymentMethod(BookingPaymentMethod paymentMethod)
        {
            // The booking must exist; SetPaymentMethod is reached from PaymentMethodPressed and
            // SetBookingFleetAndCarType, both of which check for it.
            var changed = CurBooking.PaymentMethod != paymentMethod;
            if (changed)
            {
                CurBooking.PaymentMethod = paymentMethod;
                if (paymentMethod != BookingPaymentMethod.Card)
                {
                    if (CurBooking.Tip != null)
                    {
                        CurBooking.Tip = null;
                    }
                    // Preferred service is tied to card payment, matching the removal rule in
                    // BindBookingFeatures.
                    CurBooking.IsPreferredService = false;
                }
                else
                {
                    var isInHomeBoundaries = GlobalBookerModel.Instance.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation);
                    // A roaming pickup switching back to card gets no tip, because DefaultTip
                    // applies only at home.
                    if (isInHomeBoundaries && DefaultTip != null)
                    {
                        CurBooking.Tip = DefaultTip;
                    }
                }
                // Features are rebound only on a change. Tips and preferred service appear or
                // disappear with card payment.
                BindBookingFeatures();
            }
        }

        /// <summary>
        /// Prefers the fleet's own label for the method. Otherwise it uses a built-in name, and
        /// None or unknown methods read as cash.
        /// </summary>
        private string PaymentMethodName(BookingPaymentMethod paymentMethod)
        {
            // The label comes from the booking's current fleet. A fleet without a labelled
            // facility for this method falls through to the switch.
            var paymentName = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, CurBooking?.Fleet?.Identifier) == 0)?.BookingPaymentFacilities?.FirstOrDefault(bpf => bpf.PaymentFacility == paymentMethod)?.Label;
            if (!string.IsNullOrWhiteSpace(paymentName))
            {
                return paymentName;
            }
            // For example, Account with no fleet label gives the account resource string, and an
            // undefined enum value gives cash.
            switch (paymentMethod)
            {
                case BookingPaymentMethod.None:
                    return Resources.GetString(Resource.String.cash);
                case BookingPaymentMethod.Cash:
                    return Resources.GetString(Resource.String.cash);
                case BookingPaymentMethod.Account:
                    return Resources.GetString(Resource.String.account);
                case BookingPaymentMethod.Card:
                    return Resources.GetString(Resource.String.card);
                case BookingPaymentMethod.Other:
                    return Resources.GetString(Resource.String.other);
                default:
                    return Resources.GetString(Resource.String.cash);
            }
        }

        /// <summary>
        /// Syncs the destination row and the book buttons. A required destination blocks booking
        /// until it is a valid location. An optional one leaves the buttons enabled.
        /// </summary>
        private void UpdateUI()
        {
            // The text view is assigned in OnCreateView, so this guard only matters if UpdateUI
            // runs before the view exists.
            if (_txtDestinationAddress != null)
            {
                if (CurBooking?.Destination != null)
                {
                    // HomeScreenAddress is read without a null check on Address, so a destination
                    // must carry an address.
                    _txtDestinationAddress.Text = CurBooking?.Destination?.Address.HomeScreenAddress;
                }
                else
                {
                    _txtDestinationAddress.Text = null;
                    // No destination means no estimate to show.
                    Estimate = null;
                }
            }

            // A missing booking is treated as non-serviced, so the destination rows hide.
            var isNonServiced = CurBooking == null || _serviceDetails?.IsServiced == false;
            if (isNonServiced)
            {
                _llShowDestination.Visibility = ViewStates.Gone;
                _rlDestinationDetails.Visibility = ViewStates.Gone;
            }
            else
            {
                // An open row, whether it holds a destination or the rider opened it empty, ties
                // both book buttons to a valid destination.
                if (CurBooking.Destination != null || _showDestination)
                {
                    _llShowDestination.Visibility = ViewStates.Gone;
                    _rlDestinationDetails.Visibility = ViewStates.Visible;
                    _btnBookNow.Enabled = CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true;
                    _btnBookLater.Enabled = CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true;
                }
                else
                {
                    // Optional destination: booking is allowed without one, and the collapsed
                    // show-destination row is offered instead.
                    if (_serviceDetails?.ServiceSettings?.BookingDestinationOptional == true)
                    {
                        _btnBookNow.Enabled = true;
                        _btnBookLater.Enabled = true;
                        _llShowDestination.Visibility = ViewStates.Visible;
                        _rlDestinationDetails.Visibility = ViewStates.Gone;
                        _hideDestinationView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        // Required destination with none set: the row is forced open with a red
                        // hint, and the hide control is removed so it cannot be dismissed.
                        _btnBookNow.Enabled = CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true;
                        _btnBookLater.Enabled = CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true;
                        _llShowDestination.Visibility = ViewStates.Gone;
                        _rlDestinationDetails.Visibility = ViewStates.Visible;
                        _txtDestinationAddress.SetHintTextColor(ContextCompat.GetColorStateList(Activity, Android.Resource.Color.HoloRedDark));
                        _txtDestinationAddress.Hint = Resources.GetString(Resource.String.destination_required);
                        _hideDestinationView.Visibility = ViewStates.Gone;
                    }
                }
            }
            // Every UI refresh ends by rebuilding the carousel, so feature visibility always
            // follows the latest booking state.
            BindBookingFeatures();
        }
        /// <summary>
        /// Passed to the carousel adapter as a delegate, so cards can call back into this fragment.
        /// </summary>
        public HomeFragment Fragment()
        {
            return this;
        }

        /// <summary>
        /// Falls back to the first configured fleet when the booking has none, so this returns null
        /// only when there are no fleets.
        /// </summary>
        public FleetDetails BookingFleet()
        {
            // For example, a booking fleet identifier that matches no configured fleet returns the
            // first configured fleet, as if none were set.
            var bookingFleet = _hostConfiguration?.Fleets?.FirstOrDefault(f => string.CompareOrdinal(f.Identifier, CurBooking?.Fleet?.Identifier) == 0)
                   ?? _hostConfiguration?.Fleets?.FirstOrDefault();
            return bookingFleet;
        }

        /// <summary>
        /// The label shown on the car type card: the alias of the booking's car type within
        /// BookingFleet, or the "any" string.
        /// </summary>
        public string CarTypeAlias()
        {
            var bookingFleet = BookingFleet();
            var bookingCarType = BookingCarType(bookingFleet);
            // Cards show "any" when the booking has no matching car type.
            return bookingCarType != null ? bookingCarType.Alias() : Resources.GetString(Resource.String.any);
        }

        /// <summary>
        /// Searches only the given fleet, so a car type identifier from another fleet returns null.
        /// </summary>
        public CarType BookingCarType(FleetDetails fleet)
        {
            if (fleet == null)
            {
                return null;
            }
            var bookingCarType = fleet?.CarTypes?.FirstOrDefault(ct => string.CompareOrdinal(ct.Identifier, CurBooking?.CarType?.Identifier) == 0);
            return bookingCarType;
        }


        /// <summary>
        /// Null until the pickup is a valid location. After that, home or roaming defaults by
        /// boundary.
        /// </summary>
        public CustomerBookingDefaults BookingDefaults()
        {
            // The pickup must be a valid location before a boundary is decided. Before that,
            // callers treat the defaults as absent.
            if (CurBooking?.Pickup?.Address?.GEOLocation.IsValidLocation() == true)
            {
                var isPickupInbound = GlobalBookerModel.Instance.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation);
                if (!isPickupInbound)
                {
                    return GlobalBookerModel.Instance.RoamingBookingDefaults;
                }
                return GlobalBookerModel.Instance.HomeBookingDefaults;
            }

            return null;
        }

        /// <summary>
        /// Clears the estimate and the adapter's display. This does not cancel an in-flight
        /// request; callers do that separately.
        /// </summary>
        private void ResetEstimate()
        {
            // The property is cleared at once. The adapter update is posted, because callers may
            // run off the UI thread.
            Estimate = null;
            Activity?.RunOnUiThread(() =>
            {
                _carousalCardAdapter?.ResetEstimate();
            });
        }
        /// <summary>
        /// Requests a fresh estimate. Only the response to the latest request (_estimateRequest) is
        /// applied. An older response clears the display and reports null to callbackAction.
        /// </summary>
        private void UpdateEstimate(Action<ServiceEstimateResponseData> callbackAction = null)
        {
            // Both the cached estimate and the adapter display are cleared before the request, so
            // a stale figure never shows while waiting.
            Estimate = null;
            Activity?.RunOnUiThread(() =>
            {
                _carousalCardAdapter?.UpdateEstimate(null, true);
            });

            var model = GlobalBookerModel.Instance;
            var requestedDate = CurBooking.GetHashCode();
            // _estimateRequest is replaced synchronously. A picker opened after this cancels the
            // new request, not the old one.
            _estimateRequest = model.RetrieveServiceEstimate(CurBooking,
                                                              (data, request) =>
                                                              {
                                                                  Activity?.RunOnUiThread(() =>
                                                                  {
                                                                      // The reference check runs on the UI thread, the
                                                                      // same thread that assigns _estimateRequest in the
                                                                      // pickers, so it sees the latest request.
                                                                      if (request == _estimateRequest)
                                                                      {
                                                                          Estimate = data;
                                                                          _carousalCardAdapter?.UpdateEstimate(data, false);
                                                                          callbackAction?.Invoke(data);
                                                                      }
                                                                      else
                                                                      {
                                                                          Estimate = null;
                                                                          _carousalCardAdapter?.UpdateEstimate(null, false);
                                                                          callbackAction?.Invoke(null);
                                                                      }
                                                                  });
                                                              });
        }

        /// <summary>
        /// Rounds the toll-inclusive and toll-exclusive fares with banker's rounding and keeps the
        /// larger. Values of 0 or below count as 0. For example, 12.5 and 11.7 become 12 and 12, so
        /// the result is 12; 13.5 becomes 14.
        /// </summary>
        private long EstimateAmount(ServiceEstimateResponseData estimate)
        {
            double incTolls = 0;
            double excTolls = 0;
            long amount = 0;
            // A null estimate or non-positive parts leave both values at 0, so the result is 0.
            if (estimate != null && estimate.IncTolls > 0)
            {
                incTolls = Math.Round((double)estimate?.IncTolls, MidpointRounding.ToEven);
            }
            if (estimate != null && estimate.ExcTolls > 0)
            {
                excTolls = Math.Round((double)estimate?.ExcTolls, MidpointRounding.ToEven);
            }
            // Both inputs are already whole numbers, so the cast to long only changes the type.
            amount = (long)Math.Max(incTolls, excTolls);
            return amount;
        }

        /// <summary>
        /// Handles the estimate card. Without a destination it offers to pick one, then quotes.
        /// With a destination it shows the quote or the disclaimer. buttonPressed false books at
        /// the quoted price without asking.
        /// </summary>
        public void EstimatePressed(bool buttonPressed = true)
        {
            // Only an explicit false returns early. With no service details yet, the checks
            // continue.
            if (_serviceDetails?.IsServiced == false)
            {
                return;
            }

            // Without a usable destination, only a real button press opens the flow. A call with
            // buttonPressed false does nothing here.
            if (CurBooking?.Destination == null || CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == false)
            {
                if (buttonPressed)
                {
                    // The bottom sheet's action opens the destination picker, with the same
                    // geocoder rule as the other pickers.
                    var dialogFragment = new EstimateBottomSheetDialogFragment(() =>
                    {
                        var isHome = GlobalBookerModel.Instance.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation);
                        var location = new GEOLocation(_map?.CameraPosition?.Target);
                        var isRoaming = GlobalBookerModel.Instance.AppConfiguration?.RoamingEnabled ?? false;
                        ResetEstimate();
                        _estimateRequest?.Cancel();
                        FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                            new AddressSelectionFragment(location, CurBooking?.Destination, false, false,
                                                         isRoaming ? isHome ? _homeGeocodeService : _roamingGeocodeService : _homeGeocodeService,
                                                         (BookingLocation bookingLocation, AddressSelectionFragment fragment) =>
                                                         {
                                                             if (CurBooking != null)
                                                             {
                                                                 ResetEstimate();
                                                                 CurBooking.Price = new BookingPrice() { Type = BookingPriceType.None };
                                                                 // The destination is set after the price reset, so
                                                                 // the estimate below prices the new trip.
                                                                 CurBooking.Destination = bookingLocation;
                                                             }
                                                             FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                             Activity?.RunOnUiThread(() =>
                                                             {
                                                                 UpdateUI();
                                                                 UpdateEstimate((data) => {
                                                                     // An empty estimate string is treated as a failed
                                                                     // estimate, and the dialog title depends on whether
                                                                     // the fleet quotes.
                                                                     if (!string.IsNullOrWhiteSpace(data?.ToString()))
                                                                     {
                                                                         var fleet = BookingFleet();
                                                                         if (fleet?.PriceQuoteEnabled == true)
                                                                         {
                                                                             // The title uses the estimate's own string form as
                                                                             // the amount.
                                                                             var title = $"{string.Format(Resources.GetString(Resource.String.quote_for_trip), data.ToString())}";
                                                                             Activity?.RunOnUiThread(() =>
                                                                             {
                                                                                 var bookDialogFragment =
                                                                                  new AcceptQuoteAndBookBottomSheetDialogFragment(title,
                                                                                                                                  () =>
                                                                                                                                  {
                                                                                                                                      CurBooking.Price = new BookingPrice()
                                                                                                                                      {
                                                                                                                                          Type = BookingPriceType.Quote,
                                                                                                                                          Amount = EstimateAmount(data)
                                                                                                                                      };
                                                                                                                                      // A quoted price is booked without a tip, and
                                                                                                                                      // booking then runs through the same path as "book
                                                                                                                                      // now".
                                                                                                                                      CurBooking.Tip = null;
                                                                                                                                      _btnBookNow.PerformClick();
                                                                                                                                  },
                                                                                                                                  Activity as AppCompatActivity);
                                                                                 bookDialogFragment.Show(FragmentManager, "Quote Dialog");
                                                                             });
                                                                         }
                                                                     }
                                                                     else
                                                                     {
                                                                         // When the fleet does not quote and the estimate
                                                                         // succeeds, no dialog appears; the cards simply show
                                                                         // the new estimate.
                                                                         var fleet = BookingFleet();
                                                                         if (fleet?.PriceQuoteEnabled == true)
                                                                         {
                                                                             var warningsDialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.quote),
                                                                                                                                     Resources.GetString(Resource.String.unable_to_estimate),
                                                                                                                                     null);
                                                                             warningsDialogFragment.Show(FragmentManager, "Estimate Error Dialog");
                                                                         }
                                                                         else
                                                                         {
                                                                             var warningsDialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.estimate),
                                                                                                                                     Resources.GetString(Resource.String.unable_to_estimate),
                                                                                                                                     null);
                                                                             warningsDialogFragment.Show(FragmentManager, "Estimate Error Dialog");
                                                                         }
                                                                     }
                                                                 });
                                                             });
                                                         },
                                                         (AddressSelectionFragment fragment) =>
                                                         {
                                                             FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                                         },
                                                         !IsHomeBooking()));
                    });

                    dialogFragment.Show(FragmentManager, "Select Destination Dialog");
                }
            }
            else
            {
                // A cached estimate is reused. Otherwise one is fetched first, and when that fetch
                // returns null nothing is shown.
                if (Estimate == null)
                {
                    // The callback receives null when a newer request replaced this one, so only
                    // the latest response can open a quote.
                    UpdateEstimate((data) => {
                        if (data != null)
                        {
                            var fleet = BookingFleet();
                            // For a non-quoting fleet, a fetched estimate is only displayed, and
                            // no disclaimer appears on this path.
                            if (fleet?.PriceQuoteEnabled == true)
                            {
                                if (buttonPressed)
                                {
                                    var title = $"{string.Format(Resources.GetString(Resource.String.quote_for_trip), data.ToString())}";
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        var bookDialogFragment =
                                         new AcceptQuoteAndBookBottomSheetDialogFragment(title,
                                                                                         () =>
                                                                                         {
                                                                                             CurBooking.Price = new BookingPrice()
                                                                                             {
                                                                                                 Type = BookingPriceType.Quote,
                                                                                                 Amount = EstimateAmount(data)
                                                                                             };
                                                                                             CurBooking.Tip = null;
                                                                                             _btnBookNow.PerformClick();
                                                                                         },
                                                                                         Activity as AppCompatActivity);
                                        bookDialogFragment.Show(FragmentManager, "Quote Dialog");
                                    });
                                }
                                else
                                {
                                    // buttonPressed false books straight away at the rounded
                                    // estimate, with no dialog.
                                    CurBooking.Price = new BookingPrice()
                                    {
                                        Type = BookingPriceType.Quote,
                                        Amount = EstimateAmount(data)
                                    };
                                    CurBooking.Tip = null;
                                    _btnBookNow.PerformClick();
                                }
                            }
                        }
                    });
                }
                else
                {
                    // The cached path differs from the fetch path: a non-quoting fleet gets the
                    // fare disclaimer here.
                    var fleet = BookingFleet();
                    if (fleet?.PriceQuoteEnabled == true)
                    {
                        if (buttonPressed)
                        {
                            // The quote title uses the currency symbol followed by the rounded
                            // amount, for example "$12".
                            var amount = $"{Estimate.CurrencySymbol}{EstimateAmount(Estimate)}";
                            var title = string.Format(Resources.GetString(Resource.String.quote_for_trip), amount);
                            Activity?.RunOnUiThread(() =>
                            {
                                var bookDialogFragment =
                                 new AcceptQuoteAndBookBottomSheetDialogFragment(title,
                                                                                 () =>
                                                                                 {
                                                                                     CurBooking.Price = new BookingPrice()
                                                                                     {
                                                                                         Type = BookingPriceType.Quote,
                                                                                         Amount = EstimateAmount(Estimate)
                                                                                     };
                                                                                     CurBooking.Tip = null;
                                                                                     _btnBookNow.PerformClick();
                                                                                 },
                                                                                 Activity as AppCompatActivity);
                                bookDialogFragment.Show(FragmentManager, "Quote Dialog");
                            });
                        }
                        else
                        {
                            CurBooking.Price = new BookingPrice()
                            {
                                Type = BookingPriceType.Quote,
                                Amount = EstimateAmount(Estimate)
                            };
                            CurBooking.Tip = null;
                            _btnBookNow.PerformClick();
                        }
                    }
                    else
                    {
                        // This dialog has no action, so the rider only reads it.
                        var warningsDialogFragment = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.fare_estimate_disclaimer_title),
                                                                                Resources.GetString(Resource.String.fare_estimate_disclaimer_message),
                                                                                null);
                        warningsDialogFragment.Show(FragmentManager, "Estimate Disclaimer Message");
                    }
                }
            }
        }

        public void CarTypePressed()
        {
            if (CurBooking == null)
            {
                return;
            }
            // Only fleets active in the serviced area are offered.
            var fleets = _serviceDetails?.GetActiveFleetsForArea(_hostConfiguration.Fleets);
            var bookingFleet = BookingFleet();
            var bookingCarType = BookingCarType(bookingFleet);
            // The current fleet and car type are passed, so the dialog can preselect them.
            var dialog = new CarTypeSelectionDialogFragment(fleets, bookingFleet,
                                                            bookingCarType, (fleet, carType) =>
                                                            {
                                                                // Payment is checked here (true), unlike the
                                                                // automatic selection in UpdateBookingWithPickup.
                                                                SetBookingFleetAndCarType(fleet, carType, true);
                                                                // Rebinds even when nothing changed, because
                                                                // SetBookingFleetAndCarType only refreshes the UI on
                                                                // a real change.
                                                                BindBookingFeatures();
                                                            });
            dialog.Show(FragmentManager, Resources.GetString(Resource.String.select_car_type));
        }

        public void TipsPressed()
        {
            if (CurBooking == null)
            {
                return;
            }

            // Tips need tip options and a default payment gateway. Otherwise the rider is told the
            // service is unavailable.
            if (_serviceDetails?.Tips == null || _serviceDetails?.Tips?.Count == 0 || _serviceDetails?.DefaultPaymentGateway == null)
            {
                // The title comes from the configured tip label, which may be null.
                var dialog = new LORRIRIAAlertDialogFragment(GlobalBookerModel.Instance?.AppConfiguration?.TipLabel, Resources.GetString(Resource.String.service_not_available), null);
                dialog.Show(FragmentManager, "Invalid Trip Dialog");
                return;
            }

            // The dialog edits a clone. The booking changes only when a tip is confirmed.
            var tip = CurBooking?.Tip?.Clone() as TipInfo;
            var dialogFragment = new TipSelectionDialogFragment(tip, (t) =>
            {
                // The confirmed tip is cloned again, so the booking does not share an object with
                // the dialog.
                CurBooking.Tip = t?.Clone() as TipInfo;
                BindBookingFeatures();
            });
            dialogFragment.Show(FragmentManager, "Select Tip");
        }

        public void PaymentMethodPressed()
        {
            if (CurBooking == null)
            {
                return;
            }
            var bookingFleet = BookingFleet();
            // Settings come from BookingFleet, which falls back to the first fleet when the
            // booking has none.
            var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, bookingFleet?.Identifier) == 0);
            // SetPaymentMethod is the selection callback, so a pick goes through the same tip and
            // preferred-service rules.
            var dialogFragment = new PaymentSelectionDialogFragment(fleetSetting, CurBooking.PaymentMethod, false, fleetSetting?.BookingPaymentFacilities, SetPaymentMethod);
            dialogFragment.Show(FragmentManager, "Select Payment Type");
        }

        public void PreferredServicePressed()
        {
            if (CurBooking == null)
            {
                return;
            }
            var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, BookingFleet()?.Identifier) == 0);
            // A fleet without a message has no preferred service to offer, and the rider is told
            // instead.
            if (string.IsNullOrWhiteSpace(fleetSetting?.PreferredServiceMessage))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.preferred_service), Resources.GetString(Resource.String.service_not_available_for_selected_car_type), Activity, false, null);
                return;
            }
            // Tapping while preferred service is on turns it off without confirmation. Turning it
            // on requires accepting the fleet's message.
            if (CurBooking?.IsPreferredService ?? false)
            {
                CurBooking.IsPreferredService = false;
                BindBookingFeatures();
                return;
            }
            var title = Resources.GetString(Resource.String.preferred_service);
            var message = fleetSetting.PreferredServiceMessage;
            // Cancel is the first button and does nothing. Only OK turns preferred service on.
            var dialog = new LORRIRIAAlertDialogWithTwoButtons(title, message, Resources.GetString(Resource.String.cancel),
                                                          Resources.GetString(Resource.String.ok), () =>
                                                          {

                                                          }, () =>
                                                          {
                                                              CurBooking.IsPreferredService = true;
                                                              BindBookingFeatures();
                                                          });
            dialog.Show(FragmentManager, "Preferred Service Dialog");
        }

        /// <summary>
        /// Opens the remark picker on cloned choices. A free-form remark (name without identifier)
        /// is shown in the blank first slot so the rider sees the current text.
        /// </summary>
        public void RemarksPressed()
        {
            if (CurBooking == null)
            {
                return;
            }

            // Choices are cloned, so writing the free-form text into the first slot does not
            // change _remarks.
            var remarks = new List<NameIdentifierPair>();
            if (_remarks?.Count > 0)
            {
                foreach (var remark in _remarks)
                {
                    remarks.Add(remark?.Clone() as NameIdentifierPair);
                }
            }
            // For example, a current free-form remark "Gate 4" (no identifier) with choices
            // [blank, None, A] shows ["Gate 4", None, A]. A remark with an identifier leaves the
            // choices unchanged.
            if (!string.IsNullOrWhiteSpace(CurBooking?.Pickup?.Remark?.Name))
            {
                if (string.IsNullOrWhiteSpace(CurBooking?.Pickup?.Remark?.Identifier))
                {
                    if (remarks?.FirstOrDefault() != null)
                    {
                        if (string.IsNullOrWhiteSpace(remarks?.ElementAt(0).Identifier))
                        {
                            remarks.ElementAt(0).Name = CurBooking?.Pickup?.Remark?.Name;
                        }
                    }
                }
            }

            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
               new RemarksFragment(CurBooking?.Pickup?.Remark?.Clone() as NameIdentifierPair, remarks,
                                    (remark, fragment) =>
                                    {
                                        // A null pick clears the remark. The picked object is
                                        // cloned before it is stored.
                                        CurBooking.Pickup.Remark = remark?.Clone() as NameIdentifierPair;
                                        FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                        BindBookingFeatures();
                                    }));
        }

        public void BidPressed()
        {

        }

        public void PromocodePressed()
        {
            if (CurBooking == null)
            {
                return;
            }

            // Tapping with a promo code set removes it. Otherwise the code picker opens.
            if (CurBooking?.PromoCode != null)
            {
                CurBooking.PromoCode = null;
                BindBookingFeatures();
                return;
            }

            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                new PromoCodesFragment(null, (promocode, fragment) =>
                {
                    CurBooking.PromoCode = promocode;
                    FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                    Activity?.RunOnUiThread(() =>
                    {
                        BindBookingFeatures();
                    });
                }));
        }

        /// <summary>
        /// Home vs roaming is decided by the pickup when it is valid, otherwise by the last known
        /// device location.
        /// </summary>
        private bool IsHomeBooking()
        {
            var model = GlobalBookerModel.Instance;
            // For example, before any pickup exists, the last known device location decides, so
            // the pickers and carousel get a boundary from the first screen.
            var isHome = model.IsHomeLocation(CurBooking?.Pickup?.Address?.GEOLocation?.IsValidLocation() == true ? CurBooking?.Pickup?.Address?.GEOLocation
                                                  : new GEOLocation()
                                                  {
                                                      Latitude = model.LastLocation.Latitude,
                                                      Longitude = model.LastLocation.Longitude,
                                                  });
            return isHome;
        }

        /// <summary>
        /// Rebuilds the carousel from configuration, removing each feature whose preconditions are
        /// not met: fare estimate, card-only tips, car types, remarks, more than one payment
        /// method, bid, card preferred service, home promo codes.
        /// </summary>
        private void BindBookingFeatures()
        {
            // Fleet settings for BookingFleet drive the tip, payment, bid and preferred-service
            // rules below.
            var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, BookingFleet()?.Identifier) == 0);
            var bookingFeatures = new List<BookingFeature>();
            // Starts from every configured feature each time, so a feature removed earlier comes
            // back once its condition holds.
            foreach (var bookingFeature in GlobalBookerModel.Instance.AppConfiguration?.BookingFeatures)
            {
                bookingFeatures.Add(bookingFeature.Clone() as BookingFeature);
            }

            // Anything other than an explicit true, including missing settings, removes the
            // estimate card.
            if (_serviceDetails?.ServiceSettings?.EstimateFareEnabled != true)
            {
                var estimateFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.FareEstimate);
                if (estimateFeature != null)
                {
                    bookingFeatures.Remove(estimateFeature);
                }

            }

            // Tips need both card payment and fleet tips enabled.
            if (!(CurBooking?.PaymentMethod == BookingPaymentMethod.Card && fleetSetting?.TipsEnabled == true))
            {
                var tipsFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.Tips);
                if (tipsFeature != null)
                {
                    bookingFeatures.Remove(tipsFeature);
                }

            }
            bool any;

            // A null fleet list leaves the car type card in place. Only a known list with no car
            // types removes it.
            var fleets = _serviceDetails?.GetActiveFleetsForArea(_hostConfiguration?.Fleets);
            if (fleets != null)
            {
                if (!fleets.Any(f => f.CarTypes?.Count > 0))
                {
                    var carTypeFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.CarType);
                    if (carTypeFeature != null)
                    {
                        bookingFeatures.Remove(carTypeFeature);
                    }
                }
            }

            any = false;
            // Remarks stay available when either the boundary has pickup remarks or free-form
            // remarks are allowed.
            var remarks = IsHomeBooking() ? GlobalBookerModel.Instance.HomeRemarks?.Pickup : GlobalBookerModel.Instance.RoamingRemarks?.Pickup;
            any = remarks?.Count > 0;
            if (!any)
            {
                var defaults = IsHomeBooking() ? GlobalBookerModel.Instance.HomeBookingDefaults : GlobalBookerModel.Instance.RoamingBookingDefaults;
                any = defaults?.AllowFreeFormRemarks == true;
            }
            if (!any)
            {
                var remarkFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.Remarks);
                if (remarkFeature != null)
                {
                    bookingFeatures.Remove(remarkFeature);
                }

            }
            // With one payment method or none, there is nothing to choose.
            if (fleetSetting?.PaymentMethods?.Count <= 1)
            {
                var paymentMethodFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.PaymentMethod);
                if (paymentMethodFeature != null)
                {
                    bookingFeatures.Remove(paymentMethodFeature);
                }
            }

            // Bidding needs the fleet to allow it and a positive estimated price.
            if (!(fleetSetting?.FixedPriceBidEnabled == true && CurBooking?.Price?.Estimate > 0))
            {
                var bidFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.Bid);
                if (bidFeature != null)
                {
                    bookingFeatures.Remove(bidFeature);
                }
            }

            // A null fleet setting leaves preferred service in place when paying by card. Only an
            // explicit false removes it.
            if (CurBooking?.PaymentMethod != BookingPaymentMethod.Card || fleetSetting?.PreferredServiceEnabled == false)
            {
                var prefferedServiceFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.PreferredService);
                if (prefferedServiceFeature != null)
                {
                    bookingFeatures.Remove(prefferedServiceFeature);
                }
            }

            // Only an explicit false disables promo codes. Roaming bookings always lose the card.
            if (GlobalBookerModel.Instance.AppConfiguration?.PromocodeEnabled == false || !IsHomeBooking())
            {
                var promocodeFeature = bookingFeatures.FirstOrDefault(bf => bf.BookingFeatureType == BookingFeatureType.PromoCode);
                if (promocodeFeature != null)
                {
                    bookingFeatures.Remove(promocodeFeature);
                }
            }

            // Remaining features are re-sorted by their configured order before being copied into
            // the shared list.
            bookingFeatures = bookingFeatures?.OrderBy(bf => bf.Order).ToList();
            _bookingFeatures?.Clear();
            _bookingFeatures?.AddRange(bookingFeatures);
            // Child views are removed and the scroll tally reset, so the arrows match the new
            // feature count.
            _rvCarousel.Invalidate();
            _rvCarousel?.RemoveAllViews();
            // This runs without a null check, so the listener must exist; it is created in
            // OnCreateView.
            _onScrollListener.Reset();
            _carousalCardAdapter?.NotifyDataSetChanged();
        }

        /// <summary>
        /// Shows the confirm screen. On success it clears the booking, recentres, closes the
        /// details gate and shows the booking details. The gate reopens when details or the trip
        /// summary close.
        /// </summary>
        private void ConfirmBooking()
        {
            // Fleet settings are looked up for BookingFleet and passed to the confirm screen with
            // the booking and current state.
            var bookingFleet = BookingFleet();
            var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, bookingFleet?.Identifier) == 0);
            // The confirm screen receives _remarks and _dataFieldsChecked as they are at this
            // moment.
            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity,
                                                  Resource.Id.frameContainer,
                                                  new ConfirmBookingFragment(CurBooking,
                                                                             _eta,
                                                                             fleetSetting,
                                                                             _serviceDetails,
                                                                             _remarks,
                                                                             _dataFieldsChecked,
                                                                             (booking, fragment) =>
                                                                             {
                                                                                 // The success callback first clears the booking and
                                                                                 // recentres, so the home screen is reset beneath the
                                                                                 // details.
                                                                                 OnClearBooking(null, null);
                                                                                 FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, false, true);
                                                                                 Activity?.RunOnUiThread(() =>
                                                                                 {
                                                                                     UpdateCurrentLocation();
                                                                                 });
                                                                                 // With the gate already closed, the booking is still
                                                                                 // cleared but no details screen is added.
                                                                                 lock (_bookingDetailsLock)
                                                                                 {
                                                                                     if (!_canLoadDetails)
                                                                                     {
                                                                                         return;
                                                                                     }
                                                                                 }
                                                                                 lock (_bookingDetailsLock)
                                                                                 {
                                                                                     _canLoadDetails = false;
                                                                                 }
                                                                                 // Stored in _bookingDetailsFragment, so
                                                                                 // CreateCurrentBooking sees that details are already
                                                                                 // showing.
                                                                                 _bookingDetailsFragment = new BookingDetailsFragment(booking, false,
                                                                                                                                      (detailsFragment, showTripRating) =>
                                                                                                                                      {
                                                                                                                                          // Cleared once the details close, so a later booking shows its own details.
                                                                                                                                          _bookingDetailsFragment = null;
                                                                                                                                          FragmentsManager.Instance.RemoveFragment(
                                                                                                                                             Activity as AppCompatActivity, detailsFragment,
                                                                                                                                             false,
                                                                                                                                             true);
                                                                                                                                          // The summary opens only when rating is requested
                                                                                                                                          // and no summary was pushed in the last 2 seconds.
                                                                                                                                          // Otherwise the gate reopens at once.
                                                                                                                                          if (showTripRating && CanLoadTripSummary)
                                                                                                                                          {
                                                                                                                                              FragmentsManager.Instance
                                                                                                                                                      .AddTripSummaryFragment(
                                                                                                                                                         Activity as
                                                                                                                                                             AppCompatActivity,
                                                                                                                                                         Resource.Id.frameContainer,
                                                                                                                                                         new TripSummaryFragment(booking,
                                                                                                                                                                                 (
                                                                                                                                                                                 summaryFragment) =>
                                                                                                                                                                                 {
                                                                                                                                                                                     FragmentsManager
                                                                                                                                                                                    .Instance
                                                                                                                                                                                    .RemoveFragment
                                                                                                                                                                                     (Activity as
                                                                                                                                                                                          AppCompatActivity,
                                                                                                                                                                                      summaryFragment,
                                                                                                                                                                                      true,
                                                                                                                                                                                          true);
                                                                                                                                                                                     // The gate reopens only after the summary closes, so
                                                                                                                                                                                     // no status screen opens over it.
                                                                                                                                                                                     lock (
                                                                                                                                                                                     _bookingDetailsLock)
                                                                                                                                                                                     {
                                                                                                                                                                                         _canLoadDetails
                                                                                                                                                                                             = true;
                                                                                                                                                                                     }
                                                                                                                                                                                 }));
                                                                                                                                          }
                                                                                                                                          else
                                                                                                                                          {
                                                                                                                                              // With no summary, closing the details reopens the
                                                                                                                                              // gate directly.
                                                                                                                                              lock (_bookingDetailsLock)
                                                                                                                                              {
                                                                                                                                                  _canLoadDetails = true;
                                                                                                                                              }
                                                                                                                                          }
                                                                                                                                      });
                                                                                 FragmentsManager.Instance.AddFragment(Activity as
                                                                                                                           AppCompatActivity,
                                                                                                                       Resource.Id.frameContainer,
                                                                                                                       _bookingDetailsFragment);
                                                                             }));
        }

        /// <summary>
        /// Records the finished booking and opens the status screen once, guarded by the details
        /// gate.
        /// </summary>
        private void ShowTripSummary(Booking booking)
        {
            GlobalBookerModel.Instance.FinishedBooking = booking;
            if (FragmentsManager.Instance.IsHomeFragmentVisible(Activity as AppCompatActivity))
            {
                lock (_bookingDetailsLock)
                {
                    if (!_canLoadDetails)
                    {
                        return;
                    }
                }

                lock (_bookingDetailsLock)
                {
                    _canLoadDetails = false;
                }

                // Each branch logs its own marker value before launching, so logs show which
                // branch ran.
                var data = new Dictionary<string, string>();
                data.Add("BookingStatusActivity", "SplitBooking5555555");
                LoggingManager.Log(data);
                StartActivity(new Intent(Activity, typeof (BookingStatusActivity)));

            }
            else
            {
                FragmentsManager.Instance.ClearVisibleActivity();
                lock (_bookingDetailsLock)
                {
                    if (!_canLoadDetails)
                    {
                        return;
                    }
                }

                lock (_bookingDetailsLock)
                {
                    _canLoadDetails = false;
                }

                var data = new Dictionary<string, string>();
                data.Add("BookingStatusActivity", "SplitBooking666666");
                LoggingManager.Log(data);
                StartActivity(new Intent(Activity, typeof (BookingStatusActivity)));
            }
        }

        /// <summary>
        /// Validates and routes a booking. It applies the preferred driver, rejects trips over the
        /// remote maximum distance, collects pickup data fields once, then branches by payment
        /// method. Book-later goes through time selection, book-now through immediate creation.
        /// </summary>
        private void CreateBooking(bool bookLaterPressed = true)
        {
            var model = GlobalBookerModel.Instance;
            // The preferred driver is applied only to home bookings. Roaming bookings keep
            // whatever preferred-driver values they already have.
            if (IsHomeBooking())
            {
                if (model.HomeBookingDefaults?.PreferredDriverNumber != null
                    && model.HostConfigurationHome?.HostSettings?.PreferredDriverEnabled ==
                    true)
                {
                    // Home bookings with a stored preferred driver always request that driver when
                    // the host allows it.
                    CurBooking.IsPreferredDriver = true;
                    // The stored number is converted to text for the booking.
                    CurBooking.PreferredDriverNumber = model.HomeBookingDefaults?.PreferredDriverNumber?.ToString();
                }
            }

            // The distance check needs both ends. A trip without a destination skips it.
            if (CurBooking?.Pickup?.Address?.GEOLocation?.IsValidLocation() == true &&
                CurBooking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
            {
                // The distance is the great-circle distance in metres between pickup and
                // destination, not a route length.
                var distanceInMeters = SphericalUtil.ComputeDistanceBetween(
                    new LatLng((CurBooking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (CurBooking?.Pickup?.Address?.GEOLocation?.Longitude).Value),
                    new LatLng((CurBooking?.Destination?.Address?.GEOLocation?.Latitude).Value,
                               (CurBooking?.Destination?.Address?.GEOLocation?.Longitude).Value));

                // For example, 42,300 m is 42.3 km. A missing limit means no limit.
                var distanceInKms = distanceInMeters / 1000;
                // For example, with a limit of 40 km, a 42.3 km trip shows the remote message and
                // stops.
                if (distanceInKms > (model.RemoteSettings?.MaxJourneyKms ?? Double.MaxValue))
                {
                    var dialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.invalid_trip),
                                                            model.RemoteSettings?.MaxJourneyMessage, null);
                    dialog.Show(FragmentManager, "Invalid Trip Dialog");
                    return;
                }
            }

            // The place data fields must be filled before booking. After the form returns, this
            // method runs again with _dataFieldsChecked set. A cancelled form (null list) leaves
            // the booking unsent.
            if (CurBooking?.Pickup?.Address?.DataFields?.Count > 0 && !_dataFieldsChecked)
            {
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                new PlaceDetailFragment(CurBooking?.Pickup?.Address?.GEOLocation, CurBooking?.Pickup?.Address?.DataFields, (fragment, list) =>
                {
                    FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                    if (list != null)
                    {
                        CurBooking.Pickup.Address.DataFields = list;
                        _dataFieldsChecked = true;
                        // The retry passes the same book-later choice, so the flow resumes where
                        // it stopped.
                        CreateBooking(bookLaterPressed);
                    }
                }));
                // Clears any leftover submit flag, so the create step after the form can submit.
                lock (_bookingLock)
                {
                    _submittingBooking = false;
                }
                return;
            }

            // Nothing happens unless the booking reports it can book. Payment method None also
            // does nothing.
            if (CurBooking?.CanBook == true)
            {
                // Every payment method that proceeds ends in CreateFutureBooking or
                // CreateCurrentBooking, possibly after an extra dialog or screen.
                switch (CurBooking.PaymentMethod)
                {
                    case BookingPaymentMethod.None:
                        break;
                    case BookingPaymentMethod.Cash:
                        if (bookLaterPressed == true)
                        {
                            CreateFutureBooking();
                        }
                        else
                        {
                            CreateCurrentBooking();
                        }
                        break;
                    case BookingPaymentMethod.Account:
                        // An account that needs revalidation blocks booking. Both dialog buttons
                        // only close it.
                        if (model.AccountReValidationRequired)
                        {
                            var dialog = new LORRIRIAAlertDialogWithTwoButtons(Resources.GetString(Resource.String.account),
                                                                          Resources
                                                                              .GetString(Resource.String.revalidate_account),
                                                                          Resources.GetString(Resource.String.cancel),
                                                                          Resources.GetString(Resource.String.ok), null,
                                                                          () =>
                                                                          {

                                                                          });
                            dialog.Show(FragmentManager, "Revalidate Account Dialog");
                        }
                        else if (model.AccountDetails != null)
                        {
                            // An existing booking account keeps its order number between attempts.
                            if (CurBooking?.Account == null)
                            {
                                // Account details are attached once. An existing booking account
                                // is kept.
                                CurBooking.Account = new BookingAccount(model.AccountDetails);
                            }
                            // A required order number that is missing opens a dialog, and booking
                            // continues from its callback. The break ends this attempt.
                            if (model.AccountDetails?.OrderNumberRequired ?? false)
                            {
                                if (string.IsNullOrWhiteSpace(CurBooking.Account?.OrderNumber))
                                {
                                    var dialog = new AccountInfoDialogFragment(Resources.GetString(Resource.String.order_number),
                                                                               CurBooking.Account?.OrderNumber, false, false,
                                                                               orderNumber =>
                                                                               {
                                                                                   // Booking continues straight from the dialog, so the
                                                                                   // co-payment check below is not applied on this
                                                                                   // path.
                                                                                   CurBooking.Account.OrderNumber = orderNumber.Clone() as string;
                                                                                   if (bookLaterPressed == true)
                                                                                   {
                                                                                       CreateFutureBooking();
                                                                                   }
                                                                                   else
                                                                                   {
                                                                                       CreateCurrentBooking();
                                                                                   }
                                                                               });
                                    dialog.Show(FragmentManager, "Order Number Dialog");
                                    break;
                                }
                            }
                            // An externally verified account that needs co-payment stops here
                            // until a co-payment method is chosen.
                            if (model.AccountDetails?.ExternallyVerified == true && model.AccountDetails?.RequiresCoPayment == true &&
                                CurBooking.CoPaymentMethod == BookingPaymentMethod.None)
                            {
                                break;
                            }
                            if (bookLaterPressed == true)
                            {
                                CreateFutureBooking();
                            }
                            else
                            {
                                CreateCurrentBooking();
                            }
                        }
                        else
                        {
                            // With no account on file, the rider links one first. The same
                            // order-number and co-payment checks then run.
                            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                                                                  new AccountFragment((details, fragment) =>
                                                                                      {
                                                                                          // The linked account from the account screen
                                                                                          // replaces any account on the booking.
                                                                                          CurBooking.Account =
                                                                                              new
                                                                                                  BookingAccount(details);
                                                                                          FragmentsManager.Instance.RemoveFragment(
                                                                                              Activity as
                                                                                                  AppCompatActivity,
                                                                                              fragment, true,
                                                                                              true);
                                                                                          if (model.AccountDetails
                                                                                                   ?.OrderNumberRequired
                                                                                              == true)
                                                                                          {
                                                                                              if (string.IsNullOrWhiteSpace(
                                                                                                      CurBooking.Account
                                                                                                                ?.OrderNumber))
                                                                                              {
                                                                                                  var dialog = new
                                                                                                          AccountInfoDialogFragment(
                                                                                                              Resources
                                                                                                                  .GetString(Resource
                                                                                                                      .String
                                                                                                                      .order_number),
                                                                                                              CurBooking
                                                                                                                  .Account
                                                                                                                  .OrderNumber,
                                                                                                              false, false,
                                                                                                              orderNumber =>
                                                                                                              {
                                                                                                                  CurBooking
                                                                                                                          .Account
                                                                                                                          .OrderNumber
                                                                                                                      =
                                                                                                                      orderNumber
                                                                                                                          .Clone()
                                                                                                                          as
                                                                                                                          string;
                                                                                                                  if (bookLaterPressed
                                                                                                                      ==
                                                                                                                      true)
                                                                                                                  {
                                                                                                                      CreateFutureBooking();
                                                                                                                  }
                                                                                                                  else
                                                                                                                  {
                                                                                                                      CreateCurrentBooking();
                                                                                                                  }
                                                                                                              });
                                                                                                  dialog.Show(
                                                                                                      FragmentManager,
                                                                                                      "Order Number Dialog");
                                                                                                  // Returning from the callback ends this attempt. The
                                                                                                  // order-number dialog continues the booking itself.
                                                                                                  return;
                                                                                              }
                                                                                          }
                                                                                          if (model.AccountDetails
                                                                                                   ?.ExternallyVerified
                                                                                              == true &&
                                                                                              model.AccountDetails
                                                                                                   ?.RequiresCoPayment
                                                                                              == true &&
                                                                                              CurBooking
                                                                                                  .CoPaymentMethod ==
                                                                                              BookingPaymentMethod.None)
                                                                                          {
                                                                                              // As in the direct path, booking waits for a
                                                                                              // co-payment method without a message.
                                                                                              return;
                                                                                          }
                                                                                          if (bookLaterPressed == true)
                                                                                          {
                                                                                              CreateFutureBooking();
                                                                                          }
                                                                                          else
                                                                                          {
                                                                                              CreateCurrentBooking();
                                                                                          }
                                                                                      }));
                        }
                        break;
                    case BookingPaymentMethod.Card:
                        // A booking with no card goes straight to ValidateCard.
                        if (CurBooking?.Card != null)
                        {
                            // A card from the area's default gateway is used as is. Any other card
                            // is checked against the active gateways.
                            if (string.CompareOrdinal(CurBooking?.Card?.ProviderIdentifier, _serviceDetails?.DefaultPaymentGateway?.Identifier) == 0)
                            {
                                if (bookLaterPressed == true)
                                {
                                    CreateFutureBooking();
                                }
                                else
                                {
                                    CreateCurrentBooking();
                                }
                            }
                            else
                            {
                                // A card from another gateway is revalidated, and may be replaced.
                                ValidateCard(bookLaterPressed);
                            }
                        }
                        else
                        {
                            ValidateCard(bookLaterPressed);
                        }
                        break;
                    // Other behaves like Cash: no extra checks before booking.
                    case BookingPaymentMethod.Other:
                        if (bookLaterPressed == true)
                        {
                            CreateFutureBooking();
                        }
                        else
                        {
                            CreateCurrentBooking();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finds a usable card for this boundary. One valid card is used directly, several let the
        /// rider pick, and none (or an expired single card) leads to adding a card.
        /// </summary>
        private void ValidateCard(bool bookLaterPressed)
        {
            var model = GlobalBookerModel.Instance;
            // Cards are chosen from the boundary's card list, matching the boundary used
            // elsewhere.
            var customersCards = IsHomeBooking() ? model.RegisteredCards?.HomeCards : model.RegisteredCards?.RoamingCards;
            if (customersCards?.Count > 0)
            {
                // The booking's current card counts as valid when its provider matches any active
                // gateway.
                var cardsStillValid = _serviceDetails != null && _serviceDetails.PaymentGateways.Any(paymentGateway => paymentGateway.IsActive
                                                                                                                        && string.CompareOrdinal(CurBooking?.Card?.ProviderIdentifier
                                                                                                                                                 ,
                                                                                                                                                 paymentGateway
                                                                                                                                                     .Identifier)
                                                                                                                        == 0);

                if (cardsStillValid)
                {
                    if (bookLaterPressed == true)
                    {
                        CreateFutureBooking();
                    }
                    else
                    {
                        CreateCurrentBooking();
                    }
                }
                else
                {
                    // Only active gateways are considered when collecting the rider's usable
                    // cards.
                    var activeProviders = _serviceDetails?.PaymentGateways?.Where(pg => pg.IsActive);
                    var validCards = new List<CreditCardRegistration>();
                    if (activeProviders != null)
                    {
                        foreach (var paymentGateway in activeProviders)
                        {
                            // Cards are matched by provider identifier first.
                            var cards = customersCards.Where(card => string.CompareOrdinal(card.ProviderIdentifier, paymentGateway.Identifier) == 0);
                            var matchingCards = cards.ToList();
                            if (matchingCards.Any())
                            {
                                validCards.AddRange(matchingCards);
                            }

                            // Check to see if the payment provider has changed its identifier
                            // and exists in customer's active cards
                            var cardsWithNewIdentifier = customersCards.Where(card => string.CompareOrdinal(card.ProviderGlobalIdentifier, paymentGateway.GlobalIdentifier) == 0);
                            var matchingCardsWithNewIdentier = cardsWithNewIdentifier.ToList();
                            if (matchingCardsWithNewIdentier.Any())
                            {
                                // Cards matched by global identifier are added only when not
                                // already matched by provider identifier, so no card is listed
                                // twice.
                                var updatedCardsWithNewIdentifier = matchingCardsWithNewIdentier?.Where(card => validCards.All(validCard => string.CompareOrdinal(card.Identifier, validCard.Identifier) != 0));
                                validCards.AddRange(updatedCardsWithNewIdentifier);
                            }
                        }
                    }

                    //use validCards.Count instead of customersCards.Count to anticipate
                    //possibly data mismatch or corrupted data
                    if (validCards.Count == 1)
                    {
                        //if only one payment cards exist, use card
                        var card = validCards.First();
                        // A single card that fails the expiry check is not used. The rider is
                        // asked to add one instead.
                        if (card?.IsValidExpiry == false)
                        {
                            CurBooking.Card = null;
                            AddCard(bookLaterPressed);
                        }
                        else
                        {
                            // The matched card is stored on the booking, and booking continues
                            // without a dialog.
                            CurBooking.Card = card;
                            if (bookLaterPressed == true)
                            {
                                CreateFutureBooking();
                            }
                            else
                            {
                                CreateCurrentBooking();
                            }
                        }
                    }
                    else if (validCards.Count > 1)
                    {
                        // allow customer to select payment gateway
                        FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                                                              new RegisteredCardsFragment(IsHomeBooking(), null,
                                                                                          (registration, fragment) =>
                                                                                          {
                                                                                              FragmentsManager
                                                                                                  .Instance.RemoveFragment(
                                                                                                      Activity as
                                                                                                          AppCompatActivity,
                                                                                                      fragment, true,
                                                                                                      true);
                                                                                              CurBooking.Card = registration?.Clone() as CreditCardRegistration;
                                                                                              if (bookLaterPressed == true)
                                                                                              {
                                                                                                  CreateFutureBooking();
                                                                                              }
                                                                                              else
                                                                                              {
                                                                                                  CreateCurrentBooking();
                                                                                              }
                                                                                          }, null));
                    }
                    else
                    {
                        // No usable card: the booking's card is cleared and the add-card flow
                        // starts.
                        CurBooking.Card = null;
                        AddCard(bookLaterPressed);
                    }
                }
            }
            else
            {
                // Without any registered card for the boundary, the rider must add one first.
                CurBooking.Card = null;
                AddCard(bookLaterPressed);
            }
        }

        /// <summary>
        /// New cards are registered against the area's default gateway. A cancelled or failed add
        /// leaves the booking unsent.
        /// </summary>
        private void AddCard(bool bookLaterPressed)
        {
            // _serviceDetails is read without a null check, so a service lookup must have
            // completed before this runs.
            var defaultGateway = _serviceDetails.DefaultPaymentGateway;
            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity,
                Resource.Id.frameContainer,
                new AddCardFragment(defaultGateway, IsHomeBooking(), false, false,
                    (isSuccess, registration, addCardFragment) =>
                    {
                        FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity,
                            addCardFragment, true, true);
                        // A successful add books with the new card. A cancel or failure returns
                        // with the booking unsent and the card still null.
                        if (isSuccess && registration != null)
                        {
                            CurBooking.Card = (registration.Clone() as CreditCardRegistration);
                            if (bookLaterPressed == true)
                            {
                                CreateFutureBooking();
                            }
                            else
                            {
                                CreateCurrentBooking();
                            }
                        }
                    },
                    IsValidProfileName));
        }

        /// <summary>
        /// Accepts every profile name, so the check passed to AddCardFragment rejects nothing.
        /// </summary>
        public bool IsValidProfileName(string profileName)
        {
            return true;
        }

        /// <summary>
        /// Creates an immediate booking, or hands off to the confirm screen when configuration asks
        /// for confirmation. _submittingBooking under _bookingLock ensures only one create request
        /// is in flight.
        /// </summary>
        private void CreateCurrentBooking()
        {
            if (CurBooking == null)
            {
                return;
            }
            // When confirmation is configured, the confirm screen takes over and no request is
            // sent from here.
            var showConfirmation = GlobalBookerModel.Instance.AppConfiguration.ShowConfirmBookingMessage;
            if (showConfirmation)
            {
                ConfirmBooking();
            }
            else
            {
                lock (_bookingLock)
                {
                    // A second tap while a request is pending is dropped without feedback.
                    if (_submittingBooking)
                    {
                        return;
                    }
                    _submittingBooking = true;
                }
                var model = GlobalBookerModel.Instance;
                // A customer without settings leaves the booking options unchanged.
                var customer = model.Customer?.Settings;
                if (customer != null)
                {
                    // The customer's settings are copied onto the booking options when present.
                    CurBooking.Options = new BookingOptions(customer);
                }
                Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Visible;
                });
                // The requested date type travels both on the booking and as an argument. The
                // callback gets a message, the created booking and an external-verification flag.
                model.CreateBooking(CurBooking, CurBooking.RequestedDateType,
                    (message, booking, externalVerificationFailed) =>
                    {
                        Activity?.RunOnUiThread(() =>
                        {
                            _progressBar.Visibility = ViewStates.Gone;
                        });

                        // The submit flag is released before the result is handled, so a retry
                        // from the failure dialog can submit again.
                        lock (_bookingLock)
                        {
                            _submittingBooking = false;
                        }
                        if (booking != null)
                        {
                            // A success message is shown first. Clearing, recentring and the
                            // details screen wait until the dialog is dismissed.
                            if (!string.IsNullOrWhiteSpace(message))
                            {
                                var dialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.booking_created), message, () =>
                                {
                                    // After the dialog closes, the flow mirrors the no-message
                                    // path, except that it does not check _bookingDetailsFragment.
                                    OnClearBooking(null, null);
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        UpdateCurrentLocation();
                                    });
                                    FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity,
                                                                          Resource.Id.frameContainer,
                                                                          new BookingDetailsFragment
                                                                          (booking, false,
                                                                           (detailsFragment,
                                                                            showTripRating) =>
                                                                           {
                                                                               FragmentsManager
                                                                                              .Instance
                                                                                              .RemoveFragment(Activity as AppCompatActivity,
                                                                                                              detailsFragment,
                                                                                                              false,
                                                                                                              true);
                                                                               if (showTripRating && CanLoadTripSummary)
                                                                               {
                                                                                   FragmentsManager
                                                                                           .Instance
                                                                                           .AddTripSummaryFragment(Activity as
                                                                                                                       AppCompatActivity,
                                                                                                                   Resource
                                                                                                                       .Id
                                                                                                                       .frameContainer,
                                                                                                                   new TripSummaryFragment(booking,
                                                                                                                                           (summaryFragment) =>
                                                                                                                                           {
                                                                                                                                               FragmentsManager.Instance.RemoveFragment(Activity as
                                                                                                                                                                                                    AppCompatActivity,
                                                                                                                                                                                                summaryFragment,
                                                                                                                                                                                                true,
                                                                                                                                                                                                true);
                                                                                                                                               lock (_bookingDetailsLock)
                                                                                                                                               {
                                                                                                                                                   _canLoadDetails = true;
                                                                                                                                               }

                                                                                                                                           }));


                                                                               }
                                                                               else
                                                                               {
                                                                                   lock (_bookingDetailsLock)
                                                                                   {
                                                                                       _canLoadDetails = true;
                                                                                   }
                                                                               }
                                                                           }));
                                });
                                dialog.Show(FragmentManager, "Create Booking Success Dialog");
                            }
                            else
                            {
                                // Without a message, the booking is cleared and the map recentred
                                // at once.
                                OnClearBooking(null, null);
                                Activity?.RunOnUiThread(() =>
                                {
                                    UpdateCurrentLocation();
                                });
                                // When a details screen already exists, no second one is added.
                                lock (_bookingDetailsLock)
                                {
                                    if (_bookingDetailsFragment != null)
                                    {
                                        return;
                                    }
                                }
                                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer,
                                                                      new BookingDetailsFragment
                                                                      (booking, false,
                                                                       (detailsFragment, showTripRating) =>
                                                                       {
                                                                           FragmentsManager
                                                                                           .Instance
                                                                                           .RemoveFragment(Activity as AppCompatActivity,
                                                                                                           detailsFragment,
                                                                                                           false,
                                                                                                           true);
                                                                           if (showTripRating && CanLoadTripSummary)
                                                                           {
                                                                               FragmentsManager
                                                                                       .Instance
                                                                                       .AddTripSummaryFragment(Activity as
                                                                                                                   AppCompatActivity,
                                                                                                               Resource
                                                                                                                   .Id
                                                                                                                   .frameContainer,
                                                                                                               new TripSummaryFragment(booking,
                                                                                                                                       (summaryFragment) =>
                                                                                                                                       {
                                                                                                                                           FragmentsManager.Instance.RemoveFragment(Activity as
                                                                                                                                                                                                AppCompatActivity,
                                                                                                                                                                                            summaryFragment,
                                                                                                                                                                                            true,
                                                                                                                                                                                            true);
                                                                                                                                           lock (_bookingDetailsLock)
                                                                                                                                           {
                                                                                                                                               _canLoadDetails = true;
                                                                                                                                           }

                                                                                                                                       }));


                                                                           }
                                                                           else
                                                                           {
                                                                               lock (_bookingDetailsLock)
                                                                               {
                                                                                   _canLoadDetails = true;
                                                                               }
                                                                           }
                                                                       }));
                            }
                        }
                        else
                        {
                            // Fleet settings supply the co-payment label when one is configured.
                            var fleetSetting = _serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, BookingFleet()?.Identifier) == 0);
                            if (externalVerificationFailed)
                            {
                                // When external verification fails and a co-payment method is set,
                                // the rider can retry with that method. The retry moves the
                                // co-payment into the main method and drops the account.
                                if (CurBooking?.CoPaymentMethod != null && CurBooking.CoPaymentMethod != BookingPaymentMethod.None)
                                {
                                    // The fleet description of the co-payment method is preferred.
                                    // The switch below supplies a built-in name when it is blank.
                                    var paymentType = fleetSetting?.PaymentMethodDescription((BookingPaymentMethod)CurBooking?.CoPaymentMethod);
                                    if (string.IsNullOrWhiteSpace(paymentType))
                                    {
                                        // Account has no built-in name here, so an account
                                        // co-payment without a fleet label shows the plain failure
                                        // dialog.
                                        switch (CurBooking?.CoPaymentMethod)
                                        {
                                            case BookingPaymentMethod.Cash:
                                                paymentType = Resources.GetString(Resource.String.cash);
                                                break;
                                            case BookingPaymentMethod.Card:
                                                paymentType = Resources.GetString(Resource.String.card);
                                                break;
                                            case BookingPaymentMethod.Other:
                                                paymentType = Resources.GetString(Resource.String.other);
                                                break;
                                        }
                                    }
                                    if (!string.IsNullOrWhiteSpace(paymentType))
                                    {
                                        var dialog = new LORRIRIAAlertDialogWithTwoButtons(Resources.GetString(Resource.String.booking_failed), message,
                                                                                      $"{Resources.GetString(Resource.String.create_booking_using)} {paymentType}",
                                                                                      Resources.GetString(Resource.String.cancel_booking), () =>
                                                                                      {
                                                                                          // The retry swaps the co-payment into the main
                                                                                          // method, drops the account, and resubmits through
                                                                                          // the full validation in CreateBooking.
                                                                                          CurBooking.PaymentMethod = CurBooking.CoPaymentMethod.Value;
                                                                                          CurBooking.CoPaymentMethod = BookingPaymentMethod.None;
                                                                                          CurBooking.Account = null;
                                                                                          CreateBooking();
                                                                                      }, null);
                                        dialog.Show(FragmentManager, "Create Booking Failed Dialog");
                                    }
                                    else
                                    {
                                        var dialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.booking_failed), message, null);
                                        dialog.Show(FragmentManager, "Create Booking Failed Dialog");
                                    }
                                }
                                else
                                {
                                    var dialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.booking_failed), message, null);
                                    dialog.Show(FragmentManager, "Create Booking Failed Dialog");
                                }
                            }
                            else
                            {
                                var dialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.booking_failed), message, null);
                                dialog.Show(FragmentManager, "Create Booking Failed Dialog");
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Book-later picks a time in the pickup's time zone, stores it on the booking, then always
        /// goes through the confirm screen.
        /// </summary>
        private void CreateFutureBooking()
        {
            // The time picker works in the pickup's zone, so the shown times match local time at
            // the pickup.
            var zone = Utils.Utils.Instance.GetTimeZone(CurBooking.Pickup?.Address?.GEOLocation);
            var dialog = new ScheduledTimePickupBottomSheetDialogFragment(zone, CurBooking.RequestedDateUTC,
                                                                          CurBooking.RequestedDateType,
                                                                          (time, type) =>
                                                                          {
                                                                              // The picked time and type are written before
                                                                              // confirming, so ConfirmBooking sends the scheduled
                                                                              // values.
                                                                              CurBooking.RequestedDateUTC = time;
                                                                              CurBooking.RequestedDateType = type;
                                                                              ConfirmBooking();
                                                                          });
            dialog.Show(FragmentManager, "Time Selection Dialog");
        }

        #region Nearby Vehicles

        /// <summary>
        /// Removes markers for vehicles missing from the latest list. It iterates over a copy, so
        /// removing entries from _vehicleMarkers is allowed during the loop.
        /// </summary>
        private void UpdateNearByVehicles(List<VehicleDetails> vehiclesList)
        {
            // The copy lets entries be removed from _vehicleMarkers inside the loop.
            foreach (var marker in _vehicleMarkers.ToDictionary(i => i.Key, i => i.Value))
            {
                // If current vehicle is stale, remove it from the map
                if (vehiclesList.Find(v => v.Identifier.Equals(marker.Key)) == null)
                {
                    // Marker removal is posted to the UI thread, while the dictionary entry is
                    // removed at once.
                    Activity?.RunOnUiThread(() =>
                    {
                        marker.Value.Remove();
                    });
                    _vehicleMarkers.Remove(marker.Key);
                }
            }
        }

        /// <summary>
        /// Sets the position directly, so the marker jumps to the new spot without animation.
        /// </summary>
        private void UpdateVehicleOnMap(double latitude, double longitude, Marker vehicleMarker)
        {
            vehicleMarker.Position = new LatLng(latitude, longitude);
        }

        private void AddVehicleMarkerToMap(double latitude, double longitude, string vehicleId)
        {
            // Vehicles without an identifier get no marker, because the dictionary key is required
            // for later updates.
            if (string.IsNullOrWhiteSpace(vehicleId))
            {
                return;
            }
            try
            {
                MarkerOptions markerOption = new MarkerOptions();
                markerOption.SetPosition(new LatLng(latitude, longitude));
                // The anchor is centred so the marker's middle sits on the vehicle position.
                markerOption.Anchor(0.5f, 0.5f);
                // Each marker icon is drawn at 80x80 with the configured fill and inner fill
                // colours.
                var bitmap = AppStyle.ImageOfVehicleMarker(new RectF(0f, 0f, 80, 80),
                                                           Color.ParseColor(Resources.GetString(Resource.String.nearbyVehicleFillColor)),
                                                           Color.ParseColor(Resources.GetString(Resource.String
                                                                                                      .nearbyVehicleInnerFillColor)));
                markerOption.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                Activity?.RunOnUiThread(() =>
                {
                    // Added on the UI thread. Add throws on a duplicate identifier, and that
                    // exception happens inside the posted action, outside the try.
                    _vehicleMarkers.Add(vehicleId, _map?.AddMarker(markerOption));
                });
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Back from home offers logout instead of leaving the screen.
        /// </summary>
        public void OnBackButtonClick()
        {
            // The bottom sheet's confirm action logs out through the model and then calls the
            // host's logout action.
            var dialog = new LogoutConfirmationBottomSheetFragment(() =>
            {
                GlobalBookerModel.Instance.Logout(() =>
                {
                    _onLogout?.Invoke();
                });
            });
            dialog.Show(FragmentManager, "Logout prompt dialog");
        }

        /// <summary>
        /// While the map moves, the pin is swapped for a spinner and the address is blanked, unless
        /// a searched address is being kept.
        /// </summary>
        public void OnCameraMove()
        {
            // Every camera move, whether from a gesture or an animation, hides the pin until
            // OnCameraIdle's work finishes.
            _progressBar.Visibility = ViewStates.Visible;
            _imgUserLocation.Visibility = ViewStates.Gone;
            if (!_ignoreClearAddress)
            {
                _txtPickAddress.Text = string.Empty;
            }
        }

        public void OnCameraMoveStarted(int reason)
        {
            // Only a user gesture stops location following. Animations and API moves keep it.
            if (reason == REASON_GESTURE)
            {
                _mapMoveByLocationButton = false;
            }
        }

        /// <summary>
        /// Reverse-geocodes the map centre once the camera stops, using the geocoder for the home
        /// or roaming boundary, then rebuilds the booking for that pickup.
        /// </summary>
        public void OnCameraIdle()
        {
            // Consumes the one-shot flag set by an address search, so the searched address is not
            // replaced.
            if (_mapMoveBySearch)
            {
                _mapMoveBySearch = false;
                return;
            }
            var model = GlobalBookerModel.Instance;
            // The idle target becomes the candidate pickup, so the pin always marks the map
            // centre.
            GEOLocation location = new GEOLocation()
            {
                Latitude = _map.CameraPosition.Target.Latitude,
                Longitude = _map.CameraPosition.Target.Longitude
            };

            // The boundary decides which geocoder runs; both paths then call the same booking
            // rebuild.
            var isInHomeBoundaries = model.IsHomeLocation(location);
            if (isInHomeBoundaries)
            {
                // With no home geocoder the call is skipped, and the spinner stays until a later
                // idle.
                _homeGeocodeService?.ReverseGeocode(location,
                                                    address =>
                                                    {
                                                        Activity?.RunOnUiThread(() =>
                                                        {
                                                            // A failed reverse geocode yields an empty Address
                                                            // rather than null, so UpdateBookingWithPickup can
                                                            // still call GetType on it.
                                                            _bookingAddress = (address != null) ? address.Clone() as Address : new Address();
                                                            _txtPickAddress.Text = (_bookingAddress as Address).HomeScreenAddress;
                                                            UpdateBookingWithPickup((booking, s, arg3) =>
                                                            {
                                                                UpdateUI();
                                                            });
                                                        });
                                                    });
            }
            else
            {
                if (_roamingGeocodeService != null)
                {
                    _roamingGeocodeService.ReverseGeocode(location,
                                                          address =>
                                                          {
                                                              Activity?.RunOnUiThread(() =>
                                                              {
                                                                  _bookingAddress = (address != null) ? address.Clone() as Address : new Address();
                                                                  _txtPickAddress.Text = (_bookingAddress as Address).HomeScreenAddress;
                                                                  UpdateBookingWithPickup((booking, s, arg3) =>
                                                                  {
                                                                      UpdateUI();
                                                                  });
                                                              });
                                                          });
                }
                else
                {
                    // Outside home bounds with no roaming geocoder, the spot is treated as
                    // non-serviced. The pickup is blanked and the destination cleared.
                    Activity?.RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Gone;
                        _imgUserLocation.Visibility = ViewStates.Visible;
                        _llNonServicedAreaBookingOptions.Visibility = ViewStates.Visible;
                        _llServicedAreaBookingOptions.Visibility = ViewStates.Gone;
                        if (CurBooking != null)
                        {
                            // The booking keeps its fleet and payment, but gets an empty pickup,
                            // so IsDefaultCarType and BookingDefaults treat it as having no valid
                            // pickup.
                            CurBooking.Pickup = new BookingLocation();
                            CurBooking.Destination = null;
                        }
                        _txtPickAddress.Text = string.Empty;
                        UpdateUI();
                    });
                }
            }
        }

        /// <summary>
        /// Tracks horizontal scroll to decide which carousel arrows to show. The tally is reset
        /// whenever the list is rebuilt.
        /// </summary>
        protected class OnScrollListener : RecyclerView.OnScrollListener
        {
            /// <summary>
            /// Receives the left and right arrow flags after every scroll.
            /// </summary>
            private readonly Action<bool, bool> _callbackAction;
            /// <summary>
            /// Sum of horizontal deltas since the last Reset. A left scroll adds a negative dx.
            /// </summary>
            private int _curXScroll;
            private GridLayoutManager _layoutManager;
            public bool IsLoading { get; set; }
            /// <summary>
            /// Screen width is read once, when the listener is constructed.
            /// </summary>
            private readonly int _screenWidth = Application.Context.Resources.DisplayMetrics.WidthPixels;

            public OnScrollListener(GridLayoutManager layoutManager, Action<bool, bool> callbackAction)
            {
                _layoutManager = layoutManager;
                _callbackAction = callbackAction;
            }

            /// <summary>
            /// Called after each rebuild, because the list returns to its start and the old tally
            /// no longer matches.
            /// </summary>
            public void Reset()
            {
                _curXScroll = 0;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);
                // For example, scrolling right by 200 and back by 50 leaves a tally of 150.
                _curXScroll += dx;
                // Content width assumes every card is as wide as the first. For example, 5 cards
                // of 300 px give 1500, and on a 1080 px screen the right arrow hides once the
                // scroll reaches 420.
                var itemWidth = recyclerView.GetChildAt(0).LayoutParameters.Width;
                // The adapter's item count, not the number of child views, sets the content width.
                var contentWidth = itemWidth * recyclerView.GetAdapter().ItemCount;
                var showLeftArrow = true;
                var showRightArrow = true;
                // At or before the start, there is nothing to the left.
                if (_curXScroll <= 0)
                {
                    showLeftArrow = false;
                }
                if (_curXScroll >= contentWidth - _screenWidth)
                {
                    showRightArrow = false;
                }
                // Both flags are reported on every scroll, so the arrows follow the tally
                // continuously.
                _callbackAction?.Invoke(showLeftArrow, showRightArrow);
            }
        }
    }
}
