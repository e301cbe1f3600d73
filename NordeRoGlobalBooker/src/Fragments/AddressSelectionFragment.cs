using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Location.Places;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Google.Maps.Android;
using Java.Lang;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.GeocodeService;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Picks a pickup or destination address: by searching through the geocode service it is
    /// given (a second after the last keystroke), or from the Home and Work favourites, the other
    /// favourites and the recent locations shown while the search is empty. The chosen address
    /// comes back as a booking location carrying the remark; Back, and ForceCloseFragment, report
    /// a close instead.
    /// </summary>
    public class AddressSelectionFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        #region Private Fields

        private readonly GEOLocation _location;
        private readonly BookingLocation _bookingLocation;
        private readonly bool _isPickup;
        private readonly bool _showRemarks;
        private readonly IGeocodeService _geocodeService;
        private readonly Action<BookingLocation, AddressSelectionFragment> _onSelectAction;
        private readonly Action<AddressSelectionFragment> _onCloseAction;
        private readonly bool _filterByCentralPoint;

        private readonly List<object> _matchingAddresses = new List<object>();
        private readonly Handler _queryHandler = new Handler();
        private readonly Runnable _queryRunnable;
        private string _searchText;

        private EditText _txtSearchAddress;
        private EditText _txtRemarks;
        private RecyclerView _rvMatchingAddresses;
        private AddressListAdapter _addressListAdapter;
        private LinearLayout _llFavourites;

        #endregion

        /// <summary>
        /// location is the map centre; with filterByCentralPoint the search keeps to about 100 km
        /// around it rather than around the home city centre. showRemarks shows the field for a
        /// note to the driver, which becomes the location's free-form remark.
        /// </summary>
        public AddressSelectionFragment(GEOLocation location, BookingLocation bookingLocation, bool isPickup, bool showRemarks, IGeocodeService geocodeService,
                                        Action<BookingLocation, AddressSelectionFragment> onSelectAction, Action<AddressSelectionFragment> onCloseAction, bool filterByCentralPoint)
        {
            _location = location;
            _bookingLocation = bookingLocation;
            _isPickup = isPickup;
            _showRemarks = showRemarks;
            _geocodeService = geocodeService;
            _onSelectAction = onSelectAction;
            _onCloseAction = onCloseAction;
            _filterByCentralPoint = filterByCentralPoint;
            _queryRunnable = new Runnable(ShowResults);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (_geocodeService is GoogleGeocodeAddressService googleService)
            {
                googleService.SetGeocodeClient(PlacesClass.GetGeoDataClient(Activity, null), Bounds(_filterByCentralPoint ? _location : GlobalBookerModel.Instance.AppConfig.HomeCityCentre));
                googleService.SessionToken = new System.Random().Next(1000000, 9999999).ToString();
            }

            var view = inflater.Inflate(Resource.Layout.AddressSelectionFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();
            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = Resources.GetString(_isPickup ? Resource.String.pickup_address : Resource.String.destination_address);

            _txtSearchAddress = view.FindViewById<EditText>(Resource.Id.txtSearchAddress);
            _txtSearchAddress.TextChanged += (sender, args) =>
            {
                _searchText = _txtSearchAddress.Text.Trim();
                _queryHandler.RemoveCallbacks(_queryRunnable);
                if (_searchText.Length > 0)
                {
                    _queryHandler.PostDelayed(_queryRunnable, 1000);
                }
                else
                {
                    _matchingAddresses.Clear();
                    ShowMatches(false);
                }
            };

            _txtRemarks = view.FindViewById<EditText>(Resource.Id.txtRemarks);
            _txtRemarks.Text = _bookingLocation?.Remark?.Name;
            _txtRemarks.Visibility = _showRemarks ? ViewStates.Visible : ViewStates.Gone;

            var model = GlobalBookerModel.Instance;
            BindFavouriteButton(view.FindViewById<Button>(Resource.Id.btnHomeFavourites), model.HomeFavorite);
            BindFavouriteButton(view.FindViewById<Button>(Resource.Id.btnWorkFavourites), model.WorkFavorite);

            _llFavourites = view.FindViewById<LinearLayout>(Resource.Id.llFavAddressDetails);
            var favourites = (model.FavoriteHomeLocations ?? new List<FavoriteLocation>()).Concat(model.FavoriteRoamingLocations ?? new List<FavoriteLocation>()).ToList();
            BindList(view.FindViewById<RecyclerView>(Resource.Id.rvFavourites), new FavoritesListAdapter(favourites, favourite => Select(favourite?.Address)));
            BindList(view.FindViewById<RecyclerView>(Resource.Id.rvRecentLocations), new RecentLocationsListAdapter(location => Select(location?.Address)));

            _rvMatchingAddresses = view.FindViewById<RecyclerView>(Resource.Id.rvMatchingAddresses);
            _addressListAdapter = new AddressListAdapter(_matchingAddresses, OnAddressChosen);
            BindList(_rvMatchingAddresses, _addressListAdapter);
            ShowMatches(false);

            return view;
        }

        /// <summary>
        /// Closes the screen as Back does; called by reflection when a quote sheet replaces it.
        /// </summary>
        public void ForceCloseFragment()
        {
            OnBackButtonClick();
        }

        public void OnBackButtonClick()
        {
            HideKeyboard();
            _onCloseAction?.Invoke(this);
        }

        #region Private Helper Methods

        private void BindFavouriteButton(Button button, FavoriteLocation favourite)
        {
            button.Visibility = favourite?.Address != null ? ViewStates.Visible : ViewStates.Gone;
            button.Click += (sender, args) => Select(favourite.Address);
        }

        private void BindList(RecyclerView list, RecyclerView.Adapter adapter)
        {
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            list.SetLayoutManager(layoutManager);
            list.SetAdapter(adapter);
            list.AddItemDecoration(new DividerItemDecoration(list.Context, layoutManager.Orientation));
        }

        /// <summary>
        /// The search results replace the favourites and recent locations while there is search
        /// text.
        /// </summary>
        private void ShowMatches(bool show)
        {
            _rvMatchingAddresses.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            _llFavourites.Visibility = show ? ViewStates.Gone : ViewStates.Visible;
            _addressListAdapter.NotifyDataSetChanged();
        }

        private void ShowResults()
        {
            _queryHandler.RemoveCallbacks(_queryRunnable);
            var searchText = _searchText;
            _geocodeService.RetrievePlace(searchText, LocationType.Unknown, list =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    // A reply to an older search text is dropped.
                    if (searchText != _searchText)
                    {
                        return;
                    }
                    _matchingAddresses.Clear();
                    _matchingAddresses.AddRange(list);
                    ShowMatches(true);
                });
            });
        }

        /// <summary>
        /// A result without coordinates (a Google suggestion, which has only its place id, or a
        /// looked-up address at 0,0) is first resolved to a full address.
        /// </summary>
        private void OnAddressChosen(Address address, string placeID)
        {
            HideKeyboard();
            if (address?.GEOLocation != null && (System.Math.Abs(address.GEOLocation.Latitude) > 0 || System.Math.Abs(address.GEOLocation.Longitude) > 0))
            {
                Select(address);
                return;
            }
            _geocodeService.RetrievePlaceDetail(address?.PlaceIDEx ?? placeID, placeAddress =>
            {
                if (placeAddress != null)
                {
                    Activity?.RunOnUiThread(() => Select(placeAddress));
                }
            });
        }

        private void Select(Address address)
        {
            HideKeyboard();
            _onSelectAction?.Invoke(new BookingLocation
            {
                AddressType = LocationAddressType.Address,
                Address = address?.Clone() as Address,
                Remark = Remark()
            }, this);
        }

        /// <summary>
        /// Unchanged text keeps the remark as it was (with its identifier when it was picked from
        /// the list); new text becomes a free-form remark, a name without an identifier.
        /// </summary>
        private NameIdentifierPair Remark()
        {
            var text = _txtRemarks.Text.Trim();
            if (string.CompareOrdinal(text, _bookingLocation?.Remark?.Name?.Trim() ?? string.Empty) == 0)
            {
                return _bookingLocation?.Remark?.Clone() as NameIdentifierPair;
            }
            return text.Length > 0 ? new NameIdentifierPair { Name = text } : null;
        }

        private void HideKeyboard()
        {
            var imm = (InputMethodManager)Activity?.GetSystemService(Android.Content.Context.InputMethodService);
            imm?.HideSoftInputFromWindow(_txtSearchAddress.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// The smallest box holding the points 100 km north, east, south and west of the centre.
        /// </summary>
        private static LatLngBounds Bounds(GEOLocation centre)
        {
            var mapCentre = new LatLng(centre.Latitude, centre.Longitude);
            var builder = new LatLngBounds.Builder();
            foreach (var heading in new double[] { 0, 90, 180, 270 })
            {
                builder.Include(SphericalUtil.ComputeOffset(mapCentre, 100000, heading));
            }
            return builder.Build();
        }

        #endregion
    }
}
