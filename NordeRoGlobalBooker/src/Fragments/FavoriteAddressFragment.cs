/*
 * Lets the user view or choose a favourite address, either by typing a search or by the map
 * centre. Text typed in the search field is stored and a delayed runnable sends it to the injected
 * geocode service. The results go into a list shared with the recycler adapter under a lock, and
 * tapping a result resolves the place and hands the address to the caller's callback. The map
 * opens on the stored coordinates or the last known device location. When the favourite had no
 * coordinates, camera-idle events reverse geocode the map centre until a result arrives; that
 * result fills the address label and decides whether Done is enabled.
 */
using System;
using System.Collections.Generic;

using Android.Gms.Location.Places;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Com.Google.Maps.Android;

using Java.Lang;

using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.GeocodeService;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google;
using NordeRo.GlobalBooker.Networking.GeocodeService.LORRIRIA;

namespace NordeRo.GlobalBooker.Fragments
{
    public class FavoriteAddressFragment : Android.Support.V4.App.Fragment, IBackButton, IOnMapReadyCallback, GoogleMap.IOnCameraIdleListener
    {
        /// <summary>
        /// Child map fragment found in OnCreateView; its GetMapAsync call leads to OnMapReady on
        /// this instance.
        /// </summary>
        private SupportMapFragment _mapFragment;

        #region Private Fields

        /// <summary>
        /// Receives the chosen address together with this fragment, both from the Done button and
        /// from a tapped search result.
        /// </summary>
        private readonly Action<Address, FavoriteAddressFragment> _callbackAction;
        private readonly FavoriteLocation _favLocation;
        private Address _currentAddress;
        private IGeocodeService _geocodeService;
        /// <summary>
        /// Map marker position and, when filtering is on, the centre of the search bounds.
        /// </summary>
        private readonly GEOLocation _locationCentralPoint;
        

        #region View Resources

        private Button _btnDone;
        private TextView _lblFragmentTitle;

        private LinearLayout _llSearch;
        private AutoCompleteTextView _txtSearchAddress;
        private View _addressSeparator;

        private LinearLayout _llFavAddressDetails;
        private TextView _lblFavAddress;
        private GoogleMap _map;

        private RecyclerView _rvMatchingAddresses;

        #endregion

        #region Auto Address Field Lookup

        //Queries
        private AddressListAdapter _addressListAdapter;
        /// <summary>
        /// Same list instance is handed to AddressListAdapter, so refilling it and calling
        /// BindAddresses is how the recycler view shows new results.
        /// </summary>
        private readonly List<object> _matchingAddresses;
        private readonly object _matchingAddressesLock = new object();
        /// <summary>
        /// Written by the TextChanged handler and read later by ShowResults when the delayed
        /// runnable fires, so each query uses the latest text.
        /// </summary>
        private string _searchText;

        private readonly Handler _queryHandler;
        private readonly Runnable _queryRunnable;

        #endregion

        private readonly bool _filterByCentralPoint;
        /// <summary>
        /// Stays true until a reverse geocode result arrives in OnCameraIdle; while it is false,
        /// camera movement no longer updates the address.
        /// </summary>
        private bool _performReverseGeocode;
        
        private bool _canSearch;
        private bool _canShowDetails;
        private IGeocodeService _homeGeocodeService;
        private IGeocodeService _roamingGeocodeService;
        private Marker _favMarker;
        #endregion

        #region Constructors

        public FavoriteAddressFragment(bool canSearch, bool canShowDetails, FavoriteLocation favLocation,
            IGeocodeService geocodeService, Action<Address, FavoriteAddressFragment> callbackAction,
            bool filterByCentralPoint = false)
        {
           
            _canSearch = canSearch;
            _canShowDetails = canShowDetails;
            // A null favourite becomes an empty FavoriteLocation, so the title, label and marker
            // code can read it without a null object.
            _favLocation = favLocation != null ? favLocation.Clone() as FavoriteLocation : new FavoriteLocation();

            // Coordinates come from the favourite passed in, or else from the device's last known
            // location taken at construction time.
            _locationCentralPoint = favLocation?.Address?.GEOLocation ?? new GEOLocation
            {
                Latitude = GlobalBookerModel.Instance.LastLocation.Latitude,
                Longitude = GlobalBookerModel.Instance.LastLocation.Longitude
            };

			// Reverse geocoding is needed only when the caller gave no coordinates; otherwise the
			// stored address is kept and Done stays disabled.
			if (favLocation?.Address?.GEOLocation == null)
			{
				_performReverseGeocode = true;
			}

            _geocodeService = geocodeService;

            _callbackAction = callbackAction;

            _filterByCentralPoint = filterByCentralPoint;

            _matchingAddressesLock = new object();

            lock (_matchingAddressesLock)
            {
                _matchingAddresses = new List<object>();
            }

            _queryHandler = new Handler();

            _queryRunnable = new Runnable(ShowResults);

            _homeGeocodeService = GlobalBookerModel.Instance.HomeGeocodeService;
            // With roaming disabled the home service is used in both branches of OnCameraIdle, so
            // IsHomeLocation has no effect on the result.
            _roamingGeocodeService = GlobalBookerModel.Instance.AppConfiguration.RoamingEnabled ? GlobalBookerModel.Instance.RoamingGeocodeService : _homeGeocodeService;
			
        }

        #endregion

        #region Private Helper

        /// <summary>
        /// Returns a random seven-digit number as text; Random.Next excludes its upper bound, so
        /// values run from 1000000 to 9999998.
        /// </summary>
        private string SessionToken()
        {
            System.Random rnd = new System.Random();
            return rnd.Next(1000000, 9999999).ToString();
        }

        #endregion

        #region Fragment Lifecycle

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Exact type comparison, so only GoogleGeocodeAddressService itself, not a subclass,
            // gets the Places client, bounds and a fresh session token.
            if (_geocodeService.GetType() == typeof(GoogleGeocodeAddressService))
            {
                var geoDataClient = Android.Gms.Location.Places.PlacesClass.GetGeoDataClient(Activity, null);
                // Passing null makes Bounds fall back to the configured city centre, so the Google
                // search is bounded in both cases.
                LatLngBounds bounds = Bounds(_filterByCentralPoint ? _locationCentralPoint : null);
                ((GoogleGeocodeAddressService)_geocodeService).SetGeocodeClient(geoDataClient, bounds);
                ((GoogleGeocodeAddressService) _geocodeService).SessionToken = SessionToken();
            }

            var inputManager =
                (InputMethodManager) Activity.GetSystemService(Android.Content.Context.InputMethodService);

           
            var view = inflater.Inflate(Resource.Layout.FavoriteAddressFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }

            ((AppCompatActivity) Activity).SetSupportActionBar(toolbar);

            var actionBar = ((AppCompatActivity) Activity).SupportActionBar;

            actionBar.SetDisplayHomeAsUpEnabled(true);

            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            _btnDone.Enabled = false;
            // Hidden when the screen allows neither search nor details. It starts disabled and is
            // enabled only by a reverse geocode result with a valid location.
            _btnDone.Visibility = !_canSearch && !_canShowDetails ? ViewStates.Gone : ViewStates.Visible;
            _btnDone.Click += (sender, args) => _callbackAction?.Invoke(_currentAddress, this);

            _lblFragmentTitle = view.FindViewById<TextView>(Resource.Id.lblTitle);
            // Name is trimmed before the blank check, so a whitespace-only name also falls back to
            // the generic title.
            _lblFragmentTitle.Text = string.IsNullOrWhiteSpace(_favLocation?.Name?.Trim())
                ? Resources.GetString(Resource.String.favourite_address)
                : _favLocation.Name.Trim();

            _llSearch = view.FindViewById<LinearLayout>(Resource.Id.llSearch);
            _llSearch.Visibility = _canSearch ? ViewStates.Visible : ViewStates.Gone;
            _txtSearchAddress = view.FindViewById<AutoCompleteTextView>(Resource.Id.txtSearchAddress);
            _txtSearchAddress.Hint = Resources.GetString(Resource.String.search);
            _txtSearchAddress.TextChanged += (sender, args) =>
            {
                // Length is checked before trimming, so whitespace-only input still posts a query,
                // with an empty _searchText.
                if (args.Text?.ToString()?.Length > 0)
                {
                    _searchText = args.Text.ToString().Trim();

                    // Each keystroke posts another run. The first to fire calls RemoveCallbacks,
                    // so typing "a" at 0 s and "ab" at 0.5 s gives one query for "ab" at 1 s, and
                    // the 1.5 s run is dropped.
                    _queryHandler.PostDelayed(_queryRunnable, 1000);

                    HideViews(true);
                }
                else
                {
                    // Clearing the field drops the old results at once and refreshes the list,
                    // without waiting for the delayed query.
                    _searchText = string.Empty;
                    
                    lock (_matchingAddressesLock)
                    {
                        _matchingAddresses?.Clear();
                    }
                    
                    HideViews(false);
                    BindAddresses();
                }
            };
            _txtSearchAddress.EditorAction += (sender, args) =>
            {
                // The Next action only hides the keyboard; it does not start a search.
                if (args.ActionId == ImeAction.Next)
                {
                    inputManager.HideSoftInputFromWindow(_txtSearchAddress.WindowToken,
                        HideSoftInputFlags.None);
                }
            };

            _addressSeparator = view.FindViewById<View>(Resource.Id.addressSeparator);

            _llFavAddressDetails = view.FindViewById<LinearLayout>(Resource.Id.llFavAddressDetails);
            _llFavAddressDetails.Visibility = _canShowDetails ? ViewStates.Visible : ViewStates.Gone;
            _lblFavAddress = view.FindViewById<TextView>(Resource.Id.lblFavAddress);
            _lblFavAddress.Text = _favLocation?.Address?.HomeScreenAddress;

            _rvMatchingAddresses = view.FindViewById<RecyclerView>(Resource.Id.rvMatchingAddresses);
            // A tap hides the keyboard and then resolves the item differently for each service
            // type; other service types do nothing.
            _addressListAdapter = new AddressListAdapter(_matchingAddresses, (address, placeID) =>
            {
                HideKeyboard();
                if (_geocodeService.GetType() == typeof(LORRIRIAGeocodeAddressService))
                {
                    // Zero latitude and longitude together mean the result carries no coordinates,
                    // so the detail lookup by PlaceIDEx is needed first.
                    if (address?.GEOLocation != null && System.Math.Abs(address.GEOLocation.Latitude) <= 0 &&
                        System.Math.Abs(address.GEOLocation.Longitude) <= 0)
                    {
                        _geocodeService.RetrievePlaceDetail(address.PlaceIDEx,
                            placeAddress =>
                            {
                                // A failed detail lookup is ignored and the callback is not
                                // called.
                                if (placeAddress != null)
                                {
                                    _callbackAction?.Invoke(placeAddress, this);
                                }
                            });
                    }
                    else
                    {
                        _callbackAction?.Invoke(address, this);
                    }
                    
                }
                else if (_geocodeService.GetType() == typeof(GoogleGeocodeAddressService))
                {
                    // Google results are always resolved through the place ID. The callback
                    // receives the result even if it is null.
                    _geocodeService.RetrievePlaceDetail(placeID,
	                    (placeAddress) =>
	                    {
		                    _callbackAction?.Invoke(placeAddress, this);
	                    });
                }
            });

            var matchingAddressesLayoutManager =
                new LinearLayoutManager(Activity, (int) Orientation.Vertical, false);
            _rvMatchingAddresses.SetLayoutManager(matchingAddressesLayoutManager);
            // Layout manager and divider share one vertical orientation, so dividers are drawn
            // between rows.
            _rvMatchingAddresses.SetAdapter(_addressListAdapter);

            var dividerItemDecoration = new DividerItemDecoration(_rvMatchingAddresses.Context,
                matchingAddressesLayoutManager.Orientation);
            _rvMatchingAddresses.AddItemDecoration(dividerItemDecoration);

            _mapFragment = (SupportMapFragment) this.ChildFragmentManager.FindFragmentById(Resource.Id.map);
            _mapFragment.GetMapAsync(this);

            return view;
        }

        #endregion

        #region View Event Handler Methods

        private void HideKeyboard()
        {
            var imm = (InputMethodManager) Activity.GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(_txtSearchAddress.WindowToken, HideSoftInputFlags.None);
        }

        private void HideViews(bool hide)
        {
        }

        #endregion

        #region Private Helper Methods

        private void ShowResults()
        {
            // Removes any other pending posts of this runnable so that one burst of typing leads
            // to one query.
            _queryHandler.RemoveCallbacks(_queryRunnable);
			if (_geocodeService.GetType() == typeof(LORRIRIAGeocodeAddressService)) 
			{
				// Both branches run the same steps: replace the shared list under the lock with
				// the returned items, then refresh the adapter.
				_geocodeService.RetrievePlace (_searchText, LocationType.Unknown,
					(list) => {
						lock (_matchingAddressesLock) {
							_matchingAddresses?.Clear ();
							_matchingAddresses?.AddRange (list);
						}
						BindAddresses ();
					}
				);
			} 
			else if (_geocodeService.GetType() == typeof(GoogleGeocodeAddressService)) 
			{
				_geocodeService.RetrievePlace(_searchText, LocationType.Unknown,
					(list) => {
						lock (_matchingAddressesLock) {
							_matchingAddresses?.Clear ();
							_matchingAddresses?.AddRange (list);
						}
						BindAddresses ();
					}
				);
			}
        }

        #endregion

        #region Interface Implementations

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // Back navigation and the toolbar's up arrow both close this fragment through
            // FragmentsManager.
            FragmentsManager.Instance.RemoveFragment((AppCompatActivity) Activity, this, true, true);
        }

        #endregion

        #endregion

        private void BindAddresses()
        {
            _addressListAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds a box holding the points 100,000 m north, east, south and west of the centre,
        /// about 200 km across. At latitude 0 the north point lies about 0.9 degrees above the
        /// centre.
        /// </summary>
        private Android.Gms.Maps.Model.LatLngBounds Bounds(GEOLocation centralPoint)
        {
            // A null centre means no filter point was given, so the configured city centre is
            // used.
            if (centralPoint == null)
            {
                centralPoint = new GEOLocation
                {
                    Latitude = GlobalBookerModel.Instance.AppConfig.CityCentre.Latitude,
                    Longitude = GlobalBookerModel.Instance.AppConfig.CityCentre.Longitue
                };
            }

            var mapCenter = new Android.Gms.Maps.Model.LatLng(centralPoint.Latitude, centralPoint.Longitude);
            var builder = new Android.Gms.Maps.Model.LatLngBounds.Builder();

            // ComputeOffset takes a distance in metres and a heading in degrees clockwise from
            // north, so 0, 90, 180 and 270 give the four compass points.
            builder.Include(SphericalUtil.ComputeOffset(mapCenter, 100000, 0));
            builder.Include(SphericalUtil.ComputeOffset(mapCenter, 100000, 90));
            builder.Include(SphericalUtil.ComputeOffset(mapCenter, 100000, 180));
            builder.Include(SphericalUtil.ComputeOffset(mapCenter, 100000, 270));

            return builder.Build();
        }

        

        public void OnMapReady(GoogleMap googleMap)
        {
            if (googleMap == null)
            {
                return;
            }
	

			_map = googleMap;
            // Registering this listener is what makes camera-idle events reach OnCameraIdle and
            // the reverse geocode.
            _map.SetOnCameraIdleListener(this);
            

			googleMap.UiSettings.CompassEnabled = false;
			googleMap.UiSettings.TiltGesturesEnabled = false;
			googleMap.UiSettings.MyLocationButtonEnabled = true;
			googleMap.MyLocationEnabled = true;

			GlobalBookerModel globalBookerModel = GlobalBookerModel.Instance;
            // Camera uses the favourite's coordinates only if IsValidLocation passes; otherwise it
            // uses the last known location read now, not at construction.
            LatLng latLng = _favLocation?.Address?.GEOLocation?.IsValidLocation() == true ? new LatLng(_favLocation.Address.GEOLocation.Latitude, _favLocation.Address.GEOLocation.Longitude) : new LatLng(globalBookerModel.LastLocation.Latitude, globalBookerModel.LastLocation.Longitude);
            CameraPosition cameraPosition = CameraPosition.InvokeBuilder()
                .Target(latLng)
                .Zoom(globalBookerModel.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? (float)globalBookerModel.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15)
                .Build();

            CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
            googleMap.MoveCamera(cameraUpdate);
			// The null check keeps a second OnMapReady call from adding a duplicate marker.
			if (_favMarker == null)
            {
                var pickupMarkerOptions = new MarkerOptions();
                // Marker sits on _locationCentralPoint, not the camera target. The two differ when
                // stored coordinates exist but fail IsValidLocation.
                pickupMarkerOptions.SetPosition(new LatLng(_locationCentralPoint.Latitude, _locationCentralPoint.Longitude));
                // Anchoring at 0.5, 0.5 puts the centre of the round pin image, not its bottom
                // edge, on the coordinate.
                pickupMarkerOptions.Anchor(0.5f, 0.5f);
                int[] color =
                {
                    (int) Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String
                        .locationPinOuterFillColorOne)),
                    (int) Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String
                        .locationPinOuterFillColorTwo)),
                    (int) Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String
                        .locationPinOuterFillColorThree))
                };

                // Gradient stops for the three colours above: the first at the centre, the second
                // at 38 percent of the radius, the third at the edge.
                float[] position = {0f, 0.38f, 1};

                var pin = AppStyle.ImageOfUserLocation(new RectF(0, 0, 80, 80),
                    new PaintCodeGradient(color, position));

                pickupMarkerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(pin));

                // Add the marker and popup on UI thread
                Activity?.RunOnUiThread(() =>
                {
                    _favMarker = _map?.AddMarker(pickupMarkerOptions);

                    // Info window is shown only in view mode, where search is disabled, and only
                    // when there is a non-blank InfoWindowAddress.
                    if (!string.IsNullOrWhiteSpace(_favLocation?.Address?.InfoWindowAddress) && !_canSearch)
                    {
	                    _favMarker.Title = _favLocation.Address.InfoWindowAddress;
	                   
                        _favMarker.ShowInfoWindow();
                    }
                });
			}
        }

	   
		public void OnCameraIdle()
		{
			// Fires after every camera move, but does nothing once an address has been resolved or
			// when the favourite came with coordinates.
			if (!_performReverseGeocode)
			{
				return;
			}
			GlobalBookerModel globalBookerModel = GlobalBookerModel.Instance;
			// Map centre is the location to resolve, so panning the map chooses the address.
			GEOLocation geoLocation = new GEOLocation
			{
				Latitude = _map.CameraPosition.Target.Latitude,
				Longitude = _map.CameraPosition.Target.Longitude
			};


			// Home locations use the home service and all others use the roaming service, which
			// may also be the home service.
			bool isHomeLocation = globalBookerModel.IsHomeLocation(geoLocation);
			if (isHomeLocation )
			{
				_homeGeocodeService?.ReverseGeocode(geoLocation, (address) =>
				{
					
					// Done is enabled only for a result with a valid location; a null or invalid
					// result disables it but still ends further lookups below.
					if (address?.GEOLocation?.IsValidLocation() == true)
					{
						_btnDone.Enabled = true;
				    }
				    else
				    {
					    _btnDone.Enabled = false;
				    }

					_currentAddress = address;
					_performReverseGeocode = false;

					Activity?.RunOnUiThread(() =>
					{
						// Label is updated on the UI thread because the callback may come from
						// another thread.
						_lblFavAddress.Text = address?.HomeScreenAddress;
					});
				});
			}
			else
			{
				// Same handling as the home branch, using the roaming service for locations
				// outside the home area.
				_roamingGeocodeService?.ReverseGeocode(geoLocation, (address) =>
				{
					if (address?.GEOLocation?.IsValidLocation() == true)
					{
						_btnDone.Enabled = true;
					}
					else
					{
						_btnDone.Enabled = false;
					}

					_currentAddress = address;
					_performReverseGeocode = false;

					Activity?.RunOnUiThread(() =>
					{
						_lblFavAddress.Text = address?.HomeScreenAddress;
					});
				});
			}
		}
	}
}
