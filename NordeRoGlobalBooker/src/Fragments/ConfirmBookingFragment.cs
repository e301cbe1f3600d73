/*
 * Shows a booking for the user to confirm and then submits it. The screen has a styled pickup and
 * destination header, a static map with markers and an optional route line, a list of detail rows,
 * and a Book button. The constructor asks for directions and decodes them into a polyline. It also
 * picks which detail rows appear. OnCreateView builds the views and requests the map, and
 * OnMapReady places the camera and markers. ShowHideDetails switches between the detail list and
 * the route. CreateBooking blocks double submission with a lock and flag, checks trip length and
 * pickup data fields, submits, then handles success, plain failure, or a retry with the co-payment
 * method.
 */
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Com.Google.Maps.Android;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.ItemDecorations;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.RoutingService.Google;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NordeRo.GlobalBooker.Fragments
{
	public class ConfirmBookingFragment : Android.Support.V4.App.Fragment, IBackButton, IOnMapReadyCallback, IBookingDetails
	{
		RelativeLayout _rootLayout;
		string _currencySymbol;
		TextView _lblAddressInfo;
		ProgressBar _progressBar;
		/// <summary>
		/// The booking being confirmed. It is changed in place: the directions callback sets Route,
		/// the data-field step sets pickup DataFields, submission sets Options, and the co-payment
		/// retry rewrites the payment fields.
		/// </summary>
		readonly BookingDetails _booking;
		readonly int _eta;
		readonly FleetServiceSettings _fleetServiceSettings;
		/// <summary>
		/// Receives the created booking and this fragment after a successful submit, either at once
		/// or after the success dialog's action.
		/// </summary>
		readonly Action<Booking, ConfirmBookingFragment> _onDoneAction;
		SupportMapFragment _mapFragment;
		GoogleMap _map;
		/// <summary>
		/// True while the detail list is hidden and the map shows the route; OnMapReady reads it to
		/// draw a route that arrived before the map.
		/// </summary>
		bool _hideDetails;
		LinearLayout _llBookingDetails;
		RecyclerView _rvBookingDetails;
		/// <summary>
		/// Row kinds built once in the constructor and handed to the list adapter in the order
		/// added.
		/// </summary>
		readonly List<BookingItemType> _bookingItemTypes;
		BookingDetailsListAdapter _bookingDetailsListAdapter;
		/// <summary>
		/// Stays null until directions return a non-blank polyline; ShowRoute does nothing while it
		/// is null.
		/// </summary>
		PolylineOptions _bookingRoute;
		/// <summary>
		/// The route line currently on the map; it is removed when the detail list is shown again.
		/// </summary>
		Polyline _route;
		/// <summary>
		/// _bookingLock guards _submittingBooking so that the check and set in CreateBooking happen
		/// as one step; the flag is cleared on every early return and in the submit callback.
		/// </summary>
		readonly object _bookingLock = new object();
		bool _submittingBooking;
		/// <summary>
		/// True once pickup data fields count as filled, either from the constructor argument or
		/// after PlaceDetailFragment returns a list.
		/// </summary>
		bool _dataFieldsDone;
		/// <summary>
		/// Markers are created once; the null checks in OnMapReady stop duplicates if the map
		/// callback runs again.
		/// </summary>
		Marker _pickupMarker;
		Marker _destinationMarker;

		/// <summary>
		/// eta is shown as a count of min/mins units by EtaDescription.
		/// </summary>
		public ConfirmBookingFragment(BookingDetails booking, int eta, FleetServiceSettings fleetServiceSettings, ServiceDetails serviceDetails, List<NameIdentifierPair> remarks, bool dataFieldsChecked, Action<Booking, ConfirmBookingFragment> onDone)
		{
			_booking = booking;
			_eta = eta;
			_fleetServiceSettings = fleetServiceSettings;
			_onDoneAction = onDone;
			// Null when serviceDetails is null; QuoteDescription uses this symbol, while
			// BidDescription uses the booking's own CurrencySymbol.
			_currencySymbol = serviceDetails?.CurrencySymbol;
			_dataFieldsDone = dataFieldsChecked;

			// Directions are requested only when both ends have valid locations. The callback can
			// arrive at any later time, including before OnCreateView, so view fields may still be
			// null inside it.
			if (booking.Pickup?.Address?.GEOLocation?.IsValidLocation() == true && booking.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
			{
				var routingService = GlobalBookerModel.Instance.RoutingService;
				routingService.GetDirections(booking.Pickup.Address.GEOLocation, booking.Destination.Address.GEOLocation, (routeResponse) =>
				{
					// A blank response or a non-OK status leaves _bookingRoute null, and no line
					// is drawn.
					if (!string.IsNullOrWhiteSpace(routeResponse))
					{
						var routeResult = JsonConvert.DeserializeObject<GoogleDirectionsResult>(routeResponse);

						if (routeResult?.Status.Equals("OK", StringComparison.OrdinalIgnoreCase) == true && routeResult.Routes.Length > 0)
						{
							var polylinePoints = routeResult.Routes[0]?.PolyLine?.Points;
							// Stores the first route's encoded points on the booking, whether or
							// not they are blank.
							_booking.Route = polylinePoints;

							if (!string.IsNullOrWhiteSpace(polylinePoints))
							{
								// The line starts at the exact pickup coordinate and ends at the
								// exact destination coordinate, with the decoded points between.
								// It therefore meets both markers even where the decoded route
								// starts or ends elsewhere.
								_bookingRoute = new PolylineOptions();
								_bookingRoute.Add(new LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value));
								var points = PolyUtil.Decode(polylinePoints);
								foreach (var point in points)
								{
									_bookingRoute.Add(point);
								}
								_bookingRoute.Add(new LatLng((_booking?.Destination?.Address?.GEOLocation?.Latitude).Value, (_booking?.Destination?.Address?.GEOLocation?.Longitude).Value));
								_bookingRoute.Geodesic(true);
								_bookingRoute.InvokeColor(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.routeColor));
								// The route is drawn right away only if the list is already
								// hidden. If the view does not exist yet, the comparison is false,
								// and drawing waits for ShowHideDetails(true) or OnMapReady.
								if (_llBookingDetails?.Visibility == ViewStates.Gone)
								{
									ShowRoute();
								}
							}
						}
					}
				});
			}
			// The first four rows are always present. The second is Eta for NextAvailable bookings
			// and PickupTime otherwise.
			_bookingItemTypes = new List<BookingItemType>();
			_bookingItemTypes.Add(BookingItemType.Details);
			_bookingItemTypes.Add(booking.RequestedDateType == BookingDateType.NextAvailable ? BookingItemType.Eta : BookingItemType.PickupTime);
			_bookingItemTypes.Add(BookingItemType.PaymentType);
			_bookingItemTypes.Add(BookingItemType.CarType);

			// A first pass needs a chosen tip for the Tip row. If neither Tip nor Bid qualifies,
			// Tip is rechecked without the chosen tip, and when there is no quote, Bid is allowed
			// on a positive estimate with fixed-price bidding enabled. Example: card payment, tips
			// enabled, three tips, no chosen tip, Quote price of 12. The first pass gives no Tip
			// and no Bid, the recheck turns Tip on, and the rows gain Tip and Quote.
			var hasTipDetailsToShow = _booking.PaymentMethod == BookingPaymentMethod.Card && fleetServiceSettings?.TipsEnabled == true && serviceDetails?.Tips?.Count > 0 && _booking.Tip != null;
			var displayBid = _booking?.Destination != null && _booking?.Price?.Type == BookingPriceType.Bid;
			var displayQuote = _booking?.Destination != null && _booking?.Price?.Type == BookingPriceType.Quote && _booking?.Price?.Amount > 0;
			if (!hasTipDetailsToShow && !displayBid)
			{
				hasTipDetailsToShow = _booking.PaymentMethod == BookingPaymentMethod.Card && fleetServiceSettings?.TipsEnabled == true && serviceDetails?.Tips?.Count > 0;
				if (!displayQuote)
				{
					displayBid = fleetServiceSettings?.FixedPriceBidEnabled == true && _booking?.Destination != null && _booking?.Price?.Estimate > 0;
				}
			}
			if (hasTipDetailsToShow)
				_bookingItemTypes.Add(BookingItemType.Tip);

			// Quote wins over Bid, so at most one price row is added.
			if (displayQuote)
				_bookingItemTypes.Add(BookingItemType.Quote);
			else if (displayBid)
				_bookingItemTypes.Add(BookingItemType.Bid);

			// The remarks list is used here only to decide whether the Remarks row appears.
			if (remarks?.Count > 0)
				_bookingItemTypes.Add(BookingItemType.Remarks);
			if (_booking?.IsPreferredService == true)
				_bookingItemTypes.Add(BookingItemType.PreferredService);
			if (_booking?.IsPreferredDriver == true)
				_bookingItemTypes.Add(BookingItemType.PreferredDriver);
			if (!string.IsNullOrWhiteSpace(booking?.PromoCode))
				_bookingItemTypes.Add(BookingItemType.Promocode);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			View view = inflater.Inflate(Resource.Layout.ConfirmBookingFragment, null);
			_rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);
			var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			if (toolbar != null)
			{
				toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
			}
			((AppCompatActivity)Activity).SetSupportActionBar(toolbar);

			var actionBar = ((AppCompatActivity)Activity).SupportActionBar;
			actionBar.SetDisplayHomeAsUpEnabled(true);
			toolbar.NavigationClick += (object sender, Android.Support.V7.Widget.Toolbar.NavigationClickEventArgs args) =>
			{
				this.OnBackButtonClick();
			};

			_lblAddressInfo = view.FindViewById<TextView>(Resource.Id.lblAddressInfo);
			// The header is built in pieces, and each span start is recorded as a length before
			// the next label is appended. The confirm message always starts at index 2, after the
			// leading space and newline.
			var str = new System.Text.StringBuilder();
			str.Append(" \n" + Resources.GetString(Resource.String.please_confirm_your_booking_details));
			var indexPleaseConfirmMessage = str.ToString()?.IndexOf(Resources.GetString(Resource.String.please_confirm_your_booking_details));
			str.Append("\n\n");
			var str2 = str.ToString();
			// This is the index of the last appended newline, so the span starts one early; the +1
			// on its end covers that. Example: with a 10-character confirm message the text is 14
			// characters long, the start is 13, and a 6-character pickup label gives the span 13
			// to 20, covering the newline and the label.
			var indexPickupMessage = str2?.Length - 1;
			str.Append(Resources.GetString(Resource.String.pickup).ToUpper());
			str.Append("\n");
			var str3 = str.ToString();
			var indexPickupMessage2 = str3?.Length - 1;
			// The two address lines are joined with a comma only when both are non-blank;
			// otherwise they are concatenated as they are.
			var pickupAddress = (string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine1) || string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine2)) ?
			_booking?.Pickup?.Address?.AddressLine1 + _booking?.Pickup?.Address?.AddressLine2 : _booking?.Pickup?.Address?.AddressLine1 + ", " + _booking?.Pickup?.Address?.AddressLine2; ;
			var pickupAddressLength = pickupAddress?.Length;
			str.Append(pickupAddress.ToUpper());
			var headTextColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.bookingTopViewHeadTextColor));
			var detailTextColor = Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.bookingTopViewDetailColor));
			SpannableStringBuilder sb = null;
			// The destination label and address are added only when the destination location is
			// valid; otherwise only the confirm-message and pickup spans are set.
			if (_booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
			{
				str.Append("\n\n");
				var str4 = str.ToString();
				var indexDestinationMessage = str4?.Length - 1;
				var destinationMessage = Resources.GetString(Resource.String.destination).ToUpper();
				var destinationMessageLenght = destinationMessage.Length;
				str.Append(destinationMessage);
				str.Append("\n");
				var str5 = str.ToString();
				var indexDestinationAddress = str5?.Length - 1;
				var destinationAddress = (string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine1) || string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine2)) ?
					_booking?.Destination?.Address?.AddressLine1 + _booking?.Destination?.Address?.AddressLine2 : _booking?.Destination?.Address?.AddressLine1 + ", " + _booking?.Destination?.Address?.AddressLine2;
				var destinationAddressLenght = destinationAddress?.Length;
				str.Append(destinationAddress.ToUpper());
				str.Append("\n");
				sb = new SpannableStringBuilder(str.ToString());
				sb.SetSpan(new ForegroundColorSpan(detailTextColor), indexPleaseConfirmMessage.Value, (indexPleaseConfirmMessage +
					Resources.GetString(Resource.String.please_confirm_your_booking_details).Length).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(headTextColor), indexPickupMessage.Value, (indexPickupMessage +
					Resources.GetString(Resource.String.pickup).Length + 1).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(detailTextColor), indexPickupMessage2.Value, (indexPickupMessage2 +
					pickupAddressLength + 1).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(headTextColor), indexDestinationMessage.Value, (indexDestinationMessage +
					destinationMessageLenght + 1).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(detailTextColor), indexDestinationAddress.Value, (indexDestinationAddress +
					destinationAddressLenght + 1).Value, SpanTypes.ExclusiveExclusive);
			}
			else
			{
				str.Append("\n");
				sb = new SpannableStringBuilder(str.ToString());
				sb.SetSpan(new ForegroundColorSpan(detailTextColor), indexPleaseConfirmMessage.Value, (indexPleaseConfirmMessage +
					Resources.GetString(Resource.String.please_confirm_your_booking_details).Length).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(headTextColor), indexPickupMessage.Value, (indexPickupMessage +
					Resources.GetString(Resource.String.pickup).Length + 1).Value, SpanTypes.ExclusiveExclusive);
				sb.SetSpan(new ForegroundColorSpan(detailTextColor), indexPickupMessage2.Value, (indexPickupMessage2 +
					pickupAddressLength + 1).Value, SpanTypes.ExclusiveExclusive);
			}
			_lblAddressInfo.SetText(sb, TextView.BufferType.Spannable);

			// The map is a child fragment; GetMapAsync later calls OnMapReady on this fragment.
			_mapFragment = (SupportMapFragment)ChildFragmentManager.FindFragmentById(Resource.Id.map);
			_mapFragment.GetMapAsync(this);

			var btnShowHideDetails = view.FindViewById<MapAccessoryView>(Resource.Id.btnExpandCollapse);
			btnShowHideDetails.Click += (object sender, EventArgs args) =>
			{
				ShowHideDetails(!_hideDetails);
			};

			_llBookingDetails = view.FindViewById<LinearLayout>(Resource.Id.llBookingDetails);
			_rvBookingDetails = view.FindViewById<RecyclerView>(Resource.Id.rvBookingDetails);
			// The adapter gets the row kinds, a delegate that returns this fragment as
			// IBookingDetails, and a row-click handler. Only a Details row click acts, and it
			// hides the list to show the route.
			_bookingDetailsListAdapter = new BookingDetailsListAdapter(_bookingItemTypes, CallingFragment, (type) =>
			{
				switch (type)
				{
					case BookingItemType.Details:
						{
							ShowHideDetails(true);
							break;
						}
					default:
						{
							break;
						}
				}
			});

			LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			_rvBookingDetails.SetLayoutManager(layoutManager);
			_rvBookingDetails.SetAdapter(_bookingDetailsListAdapter);
			_rvBookingDetails.SetItemAnimator(new DefaultItemAnimator());
			BookingDetailsItemDecoration itemDecoration = new BookingDetailsItemDecoration(_rvBookingDetails.Context);
			_rvBookingDetails.AddItemDecoration(itemDecoration);
			_bookingDetailsListAdapter.NotifyDataSetChanged();

			_progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
			var btnBook = view.FindViewById<Button>(Resource.Id.btnBook);
			// Repeated taps are harmless because CreateBooking returns early while a submission is
			// in progress.
			btnBook.Click += (object sender, EventArgs args) =>
			{
				CreateBooking();
			};

			return view;
		}

		/// <summary>
		/// Hiding the list draws the route. Showing the list removes the route, clears the map
		/// padding and zooms back to the pickup point.
		/// </summary>
		async void ShowHideDetails(bool hide)
		{
			_hideDetails = hide;
			_llBookingDetails.Visibility = _hideDetails ? ViewStates.Gone : ViewStates.Visible;
			if (hide)
			{
				ShowRoute();
			}
			else
			{
				_route?.Remove();
				// The wait lets the layout settle after the visibility change before the camera
				// moves.
				await Task.Delay(500);
				_map?.SetPadding(0, 0, 0, 0);
				Utils.Utils.Instance.ZoomMap(_map, new LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value));
			}
		}

		/// <summary>
		/// Drawing goes through RunOnUiThread because this can be reached from the directions
		/// callback. If the map is not ready yet it returns quietly, and OnMapReady calls it again
		/// while _hideDetails is set.
		/// </summary>
		void ShowRoute()
		{
			if (_bookingRoute != null)
			{
				Activity?.RunOnUiThread(() =>
				{
					if (_map == null)
						return;
					// The bottom padding of 45 keeps the fitted route clear of the map's lower
					// edge.
					_map.SetPadding(0, 0, 0, 45);
					_route = _map?.AddPolyline(_bookingRoute);
					ReZoom();
				});
			}
		}

		/// <summary>
		/// Copies the route points, waits 500 ms for the new line and padding to settle, then zooms
		/// to fit all the points.
		/// </summary>
		public async void ReZoom()
		{
			var locations = _bookingRoute.Points.ToList();
			await Task.Delay(500);
			Utils.Utils.Instance.ZoomMap(_map, locations);
		}

		/// <summary>
		/// Passed to the adapter so rows can read their texts from this fragment through
		/// IBookingDetails.
		/// </summary>
		public IBookingDetails CallingFragment()
		{
			return this;
		}

		public void OnBackButtonClick()
		{
			FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, this, true, true);
		}

		/// <summary>
		/// The camera centres on the pickup point. The zoom comes from the app configuration when
		/// it is above 0 and is 15 otherwise; a config value of 0 or null gives 15. With gestures
		/// and the location button off, the map works as a static preview.
		/// </summary>
		public void OnMapReady(GoogleMap googleMap)
		{
			if (googleMap == null)
			{
				return;
			}
			_map = googleMap;
			if (_hideDetails)
			{
				ShowRoute();
			}
			googleMap.UiSettings.CompassEnabled = false;
			googleMap.UiSettings.RotateGesturesEnabled = false;
			googleMap.UiSettings.ScrollGesturesEnabled = false;
			googleMap.UiSettings.TiltGesturesEnabled = false;
			googleMap.UiSettings.ZoomGesturesEnabled = false;
			googleMap.UiSettings.MyLocationButtonEnabled = false;

			var globalBooker = GlobalBookerModel.Instance;

			LatLng pickupLocation = new LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value);
			var viewPort = CameraPosition.InvokeBuilder();
			viewPort.Target(pickupLocation);
			viewPort.Zoom((globalBooker.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? globalBooker.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15).Value);
			var position = viewPort.Build();
			var camerUpdate = CameraUpdateFactory.NewCameraPosition(position);
			googleMap.MoveCamera(camerUpdate);

			if (_map != null)
			{
				if (_pickupMarker == null)
				{
					var pickupMarkerOptions = new MarkerOptions();
					pickupMarkerOptions.SetPosition(new LatLng(_booking.Pickup.Address.GEOLocation.Latitude, _booking.Pickup.Address.GEOLocation.Longitude));
					pickupMarkerOptions.Anchor(0.5f, 0.5f);
					// The pickup icon is an 80 by 80 image filled with a three-colour gradient
					// from resources, with stops at 0, 0.38 and 1.
					var fillColors = new int[] { (int)Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorOne)), (int)Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorTwo)), (int)Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorThree)) };
					var fillColorLocations = new float[] { 0.0f, 0.38f, 1.0f };
					Bitmap image1 = AppStyle.ImageOfUserLocation(new RectF(0, 0, 80, 80), new PaintCodeGradient(fillColors, fillColorLocations));
					pickupMarkerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(image1));
					Activity?.RunOnUiThread(() =>
					{
						_pickupMarker = _map?.AddMarker(pickupMarkerOptions);
					});
				}

				if (_booking.Destination?.Address?.GEOLocation?.IsValidLocation() == true && _destinationMarker == null)
				{
					var dropOffMarkerOptions = new MarkerOptions();
					dropOffMarkerOptions.SetPosition(new LatLng(_booking.Destination.Address.GEOLocation.Latitude, _booking.Destination.Address.GEOLocation.Longitude));
					dropOffMarkerOptions.Anchor(0.5f, 0.5f);

					// The destination is marked with a 30 by 30 blue circle, added only for a
					// valid destination location.
					Bitmap image1 = AppStyle.ImageOfCircleView(new RectF(0, 0, 30, 30), (int)Resources.GetColor(Resource.Color.colorBlue));
					dropOffMarkerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(image1));
					Activity?.RunOnUiThread(() =>
					{
						_destinationMarker = _map?.AddMarker(dropOffMarkerOptions);
					});
				}
			}
		}

		/// <summary>
		/// The interface members below supply the texts for each detail row. Before a booking
		/// exists, some return constants: no hidden-details view, an empty booking number and split
		/// payment, and a tracker of "0".
		/// </summary>
		public bool HideDetailsViewVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Example: _eta 5 with the plural unit "mins" gives "5mins". endIndex is 1, so "5" is
		/// drawn at double size in "5MINS". An _eta of 1 or less uses the singular unit.
		/// </summary>
		public SpannableString EtaDescription
		{
			get
			{
				var strUnit = Resources.GetString(_eta > 1 ? Resource.String.mins : Resource.String.min);
				var strEtaDescription = string.Format("{0}{1}", _eta, strUnit);
				var endIndex = strEtaDescription.IndexOf(strUnit, StringComparison.Ordinal);
				SpannableString ss1 = new SpannableString(strEtaDescription.ToUpper());
				ss1.SetSpan(new RelativeSizeSpan(2f), 0, endIndex, SpanTypes.ExclusiveExclusive);
				return ss1;
			}
		}

		public string PickupTimeDescription
		{
			get
			{
				return _booking?.BookingDetailTimeDescription.ToUpper();
			}
		}

		public string BookingNumberDescription
		{
			get
			{
				return string.Empty;
			}
		}

		public string BookingSplitPaymentDescription
		{
			get
			{
				return "";
			}
		}

		public string ParentTrackerDescription
		{
			get
			{
				return "0";
			}
		}

		/// <summary>
		/// The fleet settings supply the payment label, with blank treated as empty. A card payment
		/// appends the card name after " - " when one is set, for example "Card - Work".
		/// </summary>
		public string PaymentDescription
		{
			get
			{
				var strPaymentType = _fleetServiceSettings?.PaymentMethodDescription((_booking?.PaymentMethod).Value);
				if (string.IsNullOrWhiteSpace(strPaymentType))
				{
					strPaymentType = string.Empty;
				}
				switch (_booking?.PaymentMethod)
				{
					case BookingPaymentMethod.Card:
						{
							if (string.IsNullOrWhiteSpace(_booking.Card?.CardName))
							{
								return strPaymentType;
							}
							else
							{
								return strPaymentType + " - " + _booking.Card?.CardName;
							}
						}
					default:
						{
							return strPaymentType;
						}
				}
			}
		}

		public string CarTypeDescription
		{
			get
			{
				return _booking?.CarType?.Name;
			}
		}

		/// <summary>
		/// The tip's name is shown only when its amount is above 0; otherwise the "none" string is
		/// shown.
		/// </summary>
		public string TipDescription
		{
			get
			{
				if (_booking?.Tip?.Amount > 0)
				{
					return _booking?.Tip?.Name;
				}
				else
				{
					return Resources.GetString(Resource.String.none);
				}
			}
		}

		/// <summary>
		/// The remark comes from the pickup's chosen remark, not from the remarks list passed to
		/// the constructor.
		/// </summary>
		public string RemarksDescription
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(_booking?.Pickup?.Remark?.Name))
				{
					return _booking?.Pickup?.Remark?.Name;
				}
				else
				{
					return Resources.GetString(Resource.String.none);
				}
			}
		}

		/// <summary>
		/// The amount is cast to int, so 12.75 shows as 12 after the booking's own currency symbol.
		/// </summary>
		public string BidDescription
		{
			get
			{
				if (_booking?.Price?.Type == BookingPriceType.Bid &&
					_booking?.Price?.Amount > 0)
				{
					return string.Format("{0}{1}", _booking?.CurrencySymbol, (int)_booking?.Price?.Amount);
				}
				else
				{
					return Resources.GetString(Resource.String.none);
				}
			}
		}

		/// <summary>
		/// Same format as BidDescription, but the symbol comes from the service details.
		/// </summary>
		public string QuoteDescription
		{
			get
			{
				if (_booking?.Price?.Type == BookingPriceType.Quote &&
					_booking?.Price?.Amount > 0)
				{
					return string.Format("{0}{1}", _currencySymbol, (int)_booking?.Price?.Amount);
				}
				else
				{
					return Resources.GetString(Resource.String.none);
				}
			}
		}

		public string PreferredServiceDescription
		{
			get
			{
				return Resources.GetString((_booking?.IsPreferredService ?? false) ? Resource.String.@using : Resource.String.not_using);
			}
		}

		/// <summary>
		/// Shows the driver number, or an empty string when none is set.
		/// </summary>
		public string PreferredDriverDescription
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(_booking?.PreferredDriverNumber))
				{
					return _booking?.PreferredDriverNumber;
				}
				return string.Empty;
			}
		}
		public string PromoCodeDescription
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(_booking?.PromoCode))
				{
					return _booking?.PromoCode;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Submits the booking after three gates: a single submission at a time, a maximum trip
		/// length, and completed pickup data fields. It calls itself again after the data fields
		/// are filled or when the user accepts the co-payment retry.
		/// </summary>
		void CreateBooking()
		{
			if (_booking == null)
				return;

			// Only the first caller gets past this block until the flag is cleared.
			lock (_bookingLock)
			{
				if (_submittingBooking)
					return;

				_submittingBooking = true;
			}

			var globalBooker = GlobalBookerModel.Instance;
			if (_booking?.Pickup?.Address?.GEOLocation?.IsValidLocation() == true && _booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
			{
				var pickupPosition = new LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value);
				var dropOffPosition = new LatLng((_booking?.Destination?.Address?.GEOLocation?.Latitude).Value, (_booking?.Destination?.Address?.GEOLocation?.Longitude).Value);
				// Straight-line distance in kilometres. Example: points 120 km apart with
				// MaxJourneyKms of 100 show the invalid-trip dialog. A null limit makes the
				// comparison false, and submission goes on.
				var distance = SphericalUtil.ComputeDistanceBetween(pickupPosition, dropOffPosition) / 1000;
				if (distance > globalBooker.RemoteSettings?.MaxJourneyKms)
				{
					var alertDialog = new LORRIRIAAlertDialogFragment(this.Resources.GetString(Resource.String.invalid_trip),
					globalBooker.RemoteSettings?.MaxJourneyMessage, null);
					alertDialog.Show(this.FragmentManager, "Invalid Trip Dialog");
					lock (_bookingLock)
					{
						_submittingBooking = false;
					}
					return;
				}
			}

			// If the pickup has data fields not yet filled, PlaceDetailFragment is shown and this
			// attempt ends, clearing the flag. A non-null result list is stored, marked done and
			// resubmitted; a null list only closes that fragment.
			if ((_booking?.Pickup?.Address?.DataFields?.Count) > 0 && _dataFieldsDone == false)
			{
				FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new PlaceDetailFragment(_booking?.Pickup?.Address?.GEOLocation, this._booking?.Pickup?.Address?.DataFields, (fragment, list) =>
				{
					FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, fragment, true, true);
					if (list != null)
					{
						_booking.Pickup.Address.DataFields = list;
						_dataFieldsDone = true;
						CreateBooking();
					}
				}), false, null, false);
				lock (_bookingLock)
				{
					_submittingBooking = false;
				}
				return;
			}

			// Booking options are rebuilt from customer settings only when those settings exist.
			var customerSettings = globalBooker.Customer?.Settings;
			if (customerSettings != null)
			{
				_booking.Options = new BookingOptions(customerSettings);
			}

			Activity?.RunOnUiThread(() =>
			{
				_progressBar.Visibility = ViewStates.Visible;
			});

			// The callback hides the spinner and clears the flag before handling the result, so a
			// retry started from a dialog is not blocked.
			globalBooker.CreateBooking(_booking, _booking.RequestedDateType, (message, booking, externalVerificationFailed) =>
			{
				Activity?.RunOnUiThread(() =>
				{
					_progressBar.Visibility = ViewStates.Gone;
				});
				lock (_bookingLock)
				{
					_submittingBooking = false;
				}
				// On success with a message, _onDoneAction runs from the dialog's action; with no
				// message it runs at once.
				if (booking != null)
				{
					if (!string.IsNullOrWhiteSpace(message))
					{
						var alertDialog = new LORRIRIAAlertDialogFragment(this.Resources.GetString(Resource.String.booking_created), message, () =>
						{
							_onDoneAction?.Invoke(booking, this);
						});
						alertDialog.Show(this.FragmentManager, "Create Booking Success Dialog");
					}
					else
					{
						_onDoneAction?.Invoke(booking, this);
					}
				}
				else
				{
					// The retry offer needs a failed external verification and a co-payment method
					// other than None. The label comes from fleet settings, falling back to the
					// cash, card or other strings, so the plain dialog in the inner else appears
					// only if that string is blank.
					if (externalVerificationFailed && _booking?.CoPaymentMethod != null && _booking.CoPaymentMethod != BookingPaymentMethod.None)
					{
						var paymentMethodType = _fleetServiceSettings?.PaymentMethodDescription((_booking?.CoPaymentMethod).Value);
						if (string.IsNullOrWhiteSpace(paymentMethodType))
						{
							switch (_booking?.CoPaymentMethod)
							{
								case BookingPaymentMethod.Cash:
									{
										paymentMethodType = Resources.GetString(Resource.String.cash);
										break;
									}
								case BookingPaymentMethod.Card:
									{
										paymentMethodType = Resources.GetString(Resource.String.card);
										break;
									}
								case BookingPaymentMethod.Other:
								default:
									{
										paymentMethodType = Resources.GetString(Resource.String.other);
										break;
									}
							}
						}
						if (!string.IsNullOrWhiteSpace(paymentMethodType))
						{
							var createBookingFailedDialog = new LORRIRIAAlertDialogWithTwoButtons(this.Resources.GetString(Resource.String.booking_failed), message,
							this.Resources.GetString(Resource.String.create_booking_using) + " " + paymentMethodType, this.Resources.GetString(Resource.String.cancel_booking), () =>
							{
								// The retry makes the co-payment method the main method, clears
								// the co-payment and the account, and resubmits.
								_booking.PaymentMethod = _booking.CoPaymentMethod.Value;
								_booking.CoPaymentMethod = BookingPaymentMethod.None;
								_booking.Account = null;
								CreateBooking();
							}, null);
							createBookingFailedDialog.Show(this.FragmentManager, "Create Booking Failed Dialog");
						}
						else
						{
							var createBookingFailedDialog = new LORRIRIAAlertDialogFragment(this.Resources.GetString(Resource.String.booking_failed), message, null);
							createBookingFailedDialog.Show(this.FragmentManager, "Create Booking Failed Dialog");
						}
					}
					else
					{
						// Any other failure shows the returned message in a single-button dialog.
						var createBookingFailedDialog = new LORRIRIAAlertDialogFragment(this.Resources.GetString(Resource.String.booking_failed), message, null);
						createBookingFailedDialog.Show(this.FragmentManager, "Create Booking Failed Dialog");
					}
				}
			});
		}
	}
}
