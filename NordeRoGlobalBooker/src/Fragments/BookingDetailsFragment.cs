/*
 * Shows one taxi booking: a map, a coloured address or vehicle summary, a list of detail rows, and
 * cancel, accept/reject, share, call and message controls, all chosen by the booking's status. The
 * constructor may fetch a route and the driver photo before any view exists. OnCreateView then
 * binds views, fills remarks and the row list (at once for home bookings, through a
 * service-details callback otherwise) and runs UpdateUI. OnResume subscribes to the booking's
 * status events, and each event re-runs the button, title and UpdateUI refresh on the UI thread.
 * Remarks, split-payment, tracking-contact and card-entry screens are pushed onto the activity's
 * frame container, and flags guarded by locks keep double taps and the completion callback from
 * firing twice.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Com.Google.Maps.Android;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.ItemDecorations;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.RoutingService;
using NordeRo.GlobalBooker.Networking.RoutingService.Google;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Android.Gms.Maps.GoogleMap;

namespace NordeRo.GlobalBooker.Fragments
{
	/// <summary>
	/// Also acts as IBookingDetails for the list adapter, which reads the description properties
	/// near the end of the class to fill each row. It is also the map-ready callback for the child
	/// map fragment.
	/// </summary>
	public class BookingDetailsFragment : Android.Support.V4.App.Fragment, NordeRo.GlobalBooker.Interfaces.IBackButton, Android.Gms.Maps.IOnMapReadyCallback, NordeRo.GlobalBooker.Interfaces.IBookingDetails
	{
		#region Variables
		private Android.Widget.RelativeLayout _rootLayout;
		/// <summary>
		/// Invoked at most once, through OnDone or the two other paths guarded by _onDoneLock. The
		/// bool is true only when a completed trip is still waiting for a rating.
		/// </summary>
		private readonly System.Action<BookingDetailsFragment, bool> _onDone;

		private Android.Widget.TextView _lblTitle;
		private Android.Widget.Button _btnShare;

		private Android.Widget.TextView _lblAddressInfo;
		private Android.Widget.RelativeLayout _rlRcci;
		private Android.Widget.TextView _lblSecurityCode;
		private NordeRo.GlobalBooker.CustomControl.InfoView _infoIcon;
		private Android.Widget.LinearLayout _llDriverInfo;
		private Android.Widget.ImageView _imgDriverPhoto;
		private Android.Widget.TextView _lblDriverName;
		private NordeRo.GlobalBooker.CustomControl.MapAccessoryView _mapAccessoryView;

		private Android.Widget.ProgressBar _progressBar;

		private Android.Views.View _bottomView;
		private Android.Widget.RelativeLayout _rlButtonView;
		private Android.Widget.LinearLayout _llCancel;
		private Android.Widget.Button _btnCancel;
		private Android.Support.V7.Widget.CardView _cvAcceptReject;
		private Android.Widget.Button _btnAccept;
		private Android.Widget.Button _btnReject;

		/// <summary>
		/// Choices handed to the remarks picker. SetupRemarks rebuilds this list and ShowRemarks
		/// works on a copy of it.
		/// </summary>
		private System.Collections.Generic.List<NordeRo.GlobalBooker.Models.NameIdentifierPair> _remarks = new System.Collections.Generic.List<NordeRo.GlobalBooker.Models.NameIdentifierPair>();

		private NordeRo.GlobalBooker.Models.Booking _booking;
		private NordeRo.GlobalBooker.Models.FleetServiceSettings _fleetServiceSettings;

		private Android.Gms.Maps.SupportMapFragment _mapFragment;
		private Android.Gms.Maps.GoogleMap _map;
		/// <summary>
		/// Whether the user has collapsed the details panel to see the route. ShowHideDetails
		/// toggles it, and OnMapReady reads it to draw the route once the map exists.
		/// </summary>
		private bool _hideDetails;

		private Android.Widget.LinearLayout _llBookingDetails;
		private Android.Support.V7.Widget.RecyclerView _rvBookingDetails;
		/// <summary>
		/// The same list instance is handed to the adapter in OnCreateView. UpdateBookingItemTypes
		/// therefore clears and refills it in place, and the row order follows insertion order.
		/// </summary>
		private readonly System.Collections.Generic.List<NordeRo.GlobalBooker.Models.BookingItemType> _bookingItemTypes = new System.Collections.Generic.List<BookingItemType>();
		private NordeRo.GlobalBooker.Adapters.BookingDetailsListAdapter _bookingDetailsListAdapter;

		/// <summary>
		/// Route geometry built by the constructor's directions callback. _route is the polyline
		/// currently drawn from it, kept so ShowHideDetails can remove it.
		/// </summary>
		private Android.Gms.Maps.Model.PolylineOptions _bookingRoute;
		private Android.Gms.Maps.Model.Polyline _route;

		/// <summary>
		/// Set in the constructor for Accepted and PickedUp bookings. OnCreateView then starts with
		/// the details list and the expand button hidden.
		/// </summary>
		private readonly bool _hideDetailsView;

		private readonly object _cancelBookingLock = new object();

		/// <summary>
		/// Each marker is created only while its field is null; afterwards it is only moved or
		/// removed.
		/// </summary>
		private Android.Gms.Maps.Model.Marker _pickupMarker;
		private Android.Gms.Maps.Model.Marker _destinationMarker;
		private Android.Gms.Maps.Model.Marker _vehicleMarker;

		private readonly bool _showHomeButton;
		/// <summary>
		/// Service details of the pickup region, stored by AcceptInvitationPressed so ValidateCard
		/// can match cards against its gateways.
		/// </summary>
		private NordeRo.GlobalBooker.Models.ServiceDetails _splitBookingServiceDetails;

		/// <summary>
		/// Request code passed to RequestPermissions and checked again in
		/// OnRequestPermissionsResult.
		/// </summary>
		private const int RcLastContactPermissionCheck = 1000;
		private const int RcContactsUpdatesPermissionCheck = 1100;

		/// <summary>
		/// Each lock and flag pair works the same way. The flag is set when a screen is asked for
		/// and cleared when the screen opens, so a second tap in between is dropped. The
		/// split-payment and tracking flags also tell OnRequestPermissionsResult which screen asked
		/// for the contacts permission.
		/// </summary>
		private readonly object _splitPaymentLock = new object();
		private bool _splitPaymentClicked;
		private readonly object _trackMyTaxiLock = new object();
		private bool _trackMyTaxiClicked;

		private readonly object _onDoneLock = new object();
		/// <summary>
		/// Set by whichever path invokes _onDone first; every later path sees it and returns.
		/// </summary>
		private bool _onDoneProcessed;

		/// <summary>
		/// Set only on the roaming path of OnCreateView. The first UpdateBookingItemTypes run from
		/// the service-details callback then tells the adapter about the new rows.
		/// </summary>
		private bool _notifyOnBookingDetails;
		private readonly object _remarksLock = new object();
		private bool _remarksClicked;

		private Android.Widget.LinearLayout _llContactDriverAcceptedScreen;
		private Android.Widget.Button _btnMessageDriver;
		private Android.Widget.Button _btnCallDriver;
		/// <summary>
		/// Whether the pickup lies in the home region. It selects the host settings for the call
		/// and message buttons, and OnCreateView sets it before its first UpdateUI.
		/// </summary>
		private bool _isAHomeBooking;
		#endregion

		/// <summary>
		/// Runs before any view exists, so it only prepares data: a route for bookings that are not
		/// yet under way, and driver data for accepted or picked-up ones.
		/// </summary>
		public BookingDetailsFragment(NordeRo.GlobalBooker.Models.Booking booking, System.Boolean showHomeButton, System.Action<BookingDetailsFragment, bool> onDone)
		{
			_booking = booking;
			_showHomeButton = showHomeButton;
			_onDone = onDone;

			// A route is needed only for the five pre-trip or past statuses, and only when both
			// pickup and destination have valid coordinates. Accepted and PickedUp go to the
			// driver branch; any other status prepares nothing.
			if ((booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Dispatched || booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Future || booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Past || booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Pending || booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.NoPickup) && booking.Pickup?.Address?.GEOLocation?.IsValidLocation() == true && booking.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
			{
				// A booking that already carries a Route string sends no request, and
				// _bookingRoute is built only inside this callback.
				if (string.IsNullOrWhiteSpace(booking?.Route))
				{
					var routingService = NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.RoutingService;

					// The callback can arrive before OnCreateView or after detach, so it reads
					// _llBookingDetails only when the view has been created.
					routingService.GetDirections(booking.Pickup.Address.GEOLocation, booking.Destination.Address.GEOLocation, (System.String routeResponse) =>
					{
						if (!string.IsNullOrWhiteSpace(routeResponse))
						{
							var googleDirections = JsonConvert.DeserializeObject<GoogleDirectionsResult>(routeResponse);

							// Only the first route of a response with status OK is used. Any other
							// status, an empty route array or a null result leaves the route
							// unset.
							if (googleDirections != null && googleDirections.Status.Equals("OK", System.StringComparison.OrdinalIgnoreCase) && googleDirections.Routes.Length > 0)
							{
								var bookingRoute = googleDirections.Routes[0]?.PolyLine?.Points;

								// The encoded polyline is kept on the booking, so a later fragment
								// for the same booking skips the request. A null polyline is
								// stored as well.
								_booking.Route = bookingRoute;

								if (!string.IsNullOrWhiteSpace(bookingRoute))
								{
									// The decoded points are framed by the pickup and destination
									// coordinates, so the drawn line joins the two booking points
									// at its ends.
									_bookingRoute = new Android.Gms.Maps.Model.PolylineOptions();
									_bookingRoute.Add(new Android.Gms.Maps.Model.LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value));

									// PolyUtil.Decode expands the encoded polyline string into
									// coordinates in path order.
									var points = PolyUtil.Decode(bookingRoute);
									foreach (var point in points)
									{
										_bookingRoute.Add(point);
									}

									_bookingRoute.Add(new Android.Gms.Maps.Model.LatLng((_booking?.Destination?.Address?.GEOLocation?.Latitude).Value, (_booking?.Destination?.Address?.GEOLocation?.Longitude).Value));

									// Geodesic segments follow the earth's curvature instead of
									// straight lines on the map projection.
									_bookingRoute.Geodesic(true);

									_bookingRoute.InvokeColor(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.routeColor));

									// With the panel expanded, the route waits for
									// ShowHideDetails(true), or for OnMapReady while _hideDetails
									// is set.
									if (_llBookingDetails?.Visibility == ViewStates.Gone)
									{
										ShowRoute();
									}
								}
							}
						}
					});
				}
			}
			else if (booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Accepted || booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.PickedUp)
			{
				// Accepted and PickedUp bookings start with the map-only layout. When the booking
				// has no driver, one is copied from the live status so the photo lookup and
				// UpdateUI can read it.
				_hideDetailsView = true;

				if (_booking.Driver == null)
				{
					if (_booking.BookingStatus?.Driver != null)
					{
						_booking.Driver = _booking.BookingStatus?.Driver?.Clone() as NordeRo.GlobalBooker.Models.Driver;
					}
				}

				// The photo is requested this early so it may already be stored when UpdateUI
				// first draws the driver panel.
				if (_booking?.Driver?.DriverPhotoExists == true)
				{
					GetDriverPhoto();
				}
			}
		}

		#region IOnMapReadyCallback Implementation

		/// <summary>
		/// Stores the map, draws the route if the panel is already collapsed, turns off all
		/// gestures and centres the map on the pickup. The zoom comes from app configuration when
		/// that value is above zero; otherwise it is 15, which a null configuration also gives.
		/// Markers are not added here; they first appear on the next UpdateUI call.
		/// </summary>
		public void OnMapReady(Android.Gms.Maps.GoogleMap googleMap)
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

			// Gestures stay off until UpdateUI turns rotate, scroll and zoom back on for Accepted
			// or PickedUp bookings.
			googleMap.UiSettings.CompassEnabled = false;
			googleMap.UiSettings.RotateGesturesEnabled = false;
			googleMap.UiSettings.ScrollGesturesEnabled = false;
			googleMap.UiSettings.TiltGesturesEnabled = false;
			googleMap.UiSettings.ZoomGesturesEnabled = false;
			googleMap.UiSettings.MyLocationButtonEnabled = false;

			var model = GlobalBookerModel.Instance;

			// The pickup coordinates must exist at this point, because .Value throws if any part
			// of the chain is null.
			var position = new Android.Gms.Maps.Model.LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value);

			var cameraPosition = Android.Gms.Maps.Model.CameraPosition.InvokeBuilder()
				.Target(position)
				.Zoom((float)(model.AppConfiguration?.DefaultBookingAcceptZoomLevel > 0 ? model.AppConfiguration?.DefaultBookingAcceptZoomLevel : 15).Value)
				.Build();

			var cameraUpdate = Android.Gms.Maps.CameraUpdateFactory.NewCameraPosition(cameraPosition);
			googleMap.MoveCamera(cameraUpdate);
		}
		#endregion
		/// <summary>
		/// Shows at most one action bar. Cancel wins whenever the booking can be cancelled;
		/// otherwise accept/reject appears for a split-payment invitation the user does not own;
		/// otherwise the bar and its divider are both hidden. Called from OnCreateView and after
		/// each status update.
		/// </summary>
		private void UpdateActionButton()
		{
			if (_booking.CanCancel)
			{
				_rlButtonView.Visibility = ViewStates.Visible;
				_bottomView.Visibility = ViewStates.Visible;

				_llCancel.Visibility = ViewStates.Visible;
				_cvAcceptReject.Visibility = ViewStates.Gone;

				return;
			}

			if (!_booking.BookingOwner && _booking.IsSplitPayment && _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Invitation)
			{
				_rlButtonView.Visibility = ViewStates.Visible;
				_bottomView.Visibility = ViewStates.Visible;

				_llCancel.Visibility = ViewStates.Gone;
				_cvAcceptReject.Visibility = ViewStates.Visible;

				return;
			}

			_rlButtonView.Visibility = ViewStates.Gone;
			_bottomView.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Requests the photo only when no bytes are held yet. The callback stores a copy of the
		/// bytes on the driver, creating the driver from the live status if needed, but does not
		/// redraw; the image appears on the next UpdateUI.
		/// </summary>
		private void GetDriverPhoto()
		{
			var driverPhotoExists = _booking?.Driver?.DriverPhoto != null;

			if (!driverPhotoExists)
			{
				GlobalBookerModel.Instance.GetDriverPhoto(_booking?.Identifier, _booking?.BookingStatus?.Driver, (System.Boolean b, System.Byte[] bytes) =>
				{
					if (_booking.Driver == null)
					{
						if (_booking.BookingStatus?.Driver != null)
						{
							_booking.Driver = _booking.BookingStatus.Driver.Clone() as NordeRo.GlobalBooker.Models.Driver;
						}
					}

					if (_booking.Driver != null)
					{
						_booking.Driver.DriverPhoto = bytes.Clone() as byte[];
					}
				});
			}
		}

		/// <summary>
		/// Hides every contact control first. Each button is then shown only when a driver number
		/// exists and the matching home or roaming host setting enables it; the row container
		/// appears when at least one of them is enabled.
		/// </summary>
		private void ShowHideMessageCallDriverOption()
		{
			_llContactDriverAcceptedScreen.Visibility = ViewStates.Gone;
			_btnMessageDriver.Visibility = ViewStates.Gone;
			_btnCallDriver.Visibility = ViewStates.Gone;

			if (string.IsNullOrWhiteSpace(_booking?.Driver?.DriverContactNumber))
			{
				return;
			}

			var model = GlobalBookerModel.Instance;
			var smsDriverEnabled = false;
			var callDriverEnabled = false;

			if (!_isAHomeBooking)
			{
				smsDriverEnabled = model.HostConfigurationRoaming?.HostSettings?.SMSDriverEnabled == true;
				callDriverEnabled = model.HostConfigurationRoaming?.HostSettings?.CallDriverEnabled == true;
			}
			else
			{
				smsDriverEnabled = model.HostConfigurationHome?.HostSettings?.SMSDriverEnabled == true;
				callDriverEnabled = model.HostConfigurationHome?.HostSettings?.CallDriverEnabled == true;
			}

			if (callDriverEnabled || smsDriverEnabled)
			{
				_llContactDriverAcceptedScreen.Visibility = ViewStates.Visible;
				if (callDriverEnabled)
				{
					_btnCallDriver.Visibility = ViewStates.Visible;
				}

				if (smsDriverEnabled)
				{
					_btnMessageDriver.Visibility = ViewStates.Visible;
				}
			}
		}

		#region Fragment Lifecycle Methods
		/// <summary>
		/// Subscribing here and unsubscribing in OnPause keeps status events from reaching the
		/// views while the fragment is paused, and stops a resume from adding a second handler.
		/// </summary>
		public override void OnResume()
		{
			_booking.OnStatusUpdate += OnStatusUpdate;

			base.OnResume();
		}

		public override void OnPause()
		{
			_booking.OnStatusUpdate -= OnStatusUpdate;

			base.OnPause();
		}
		#endregion

		/// <summary>
		/// Raised by the booking, possibly off the UI thread. A completed trip that can still be
		/// rated ends the fragment with true, once. Otherwise the views are refreshed on the UI
		/// thread, provided the fragment is still attached.
		/// </summary>
		private void OnStatusUpdate(System.Object sender, NordeRo.GlobalBooker.Models.Booking e)
		{
			// Fills in the driver from the live status the first time one arrives, as the
			// constructor does.
			if (_booking.Driver == null)
			{
				if (_booking.BookingStatus?.Driver != null)
				{
					_booking.Driver = _booking.BookingStatus?.Driver?.Clone() as NordeRo.GlobalBooker.Models.Driver;
				}
			}

			// Applies to a completed trip with no rating submitted yet where rating is allowed.
			if (_booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Completed && !_booking.DriverRatingSubmitted && _booking.CanRateTrip)
			{
				// Shares _onDoneLock with OnDone and the cancellation dialog, so _onDone runs once
				// whichever path gets there first.
				lock (_onDoneLock)
				{
					if (_onDoneProcessed)
					{
						return;
					}
					_onDoneProcessed = true;
				}
				_onDone?.Invoke(this, true);

				return;
			}

			// Activity is null once the fragment is detached, and the update is then dropped.
			var activity = Activity;

			if (activity == null)
			{
				return;
			}

			activity.RunOnUiThread(() =>
			{
				UpdateActionButton();
				UpdateTitle();

				UpdateUI();
			});
		}

		#region Private Methods
		/// <summary>
		/// Rebuilds the picker choices from the home or roaming pickup remarks. With free-form
		/// remarks allowed and two configured remarks, the list becomes [empty free-form entry,
		/// none entry, remark1, remark2]; without free-form it starts at the none entry.
		/// ShowRemarks relies on the free-form entry sitting at index 0.
		/// </summary>
		private void SetupRemarks(System.Boolean isHome)
		{
			var remarks = isHome ? NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.HomeRemarks?.Pickup?.ToList() : NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.RoamingRemarks?.Pickup?.ToList();
			var bookingDefaults = isHome ? NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.HomeBookingDefaults : NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.RoamingBookingDefaults;

			if (_remarks == null)
			{
				_remarks = new System.Collections.Generic.List<NordeRo.GlobalBooker.Models.NameIdentifierPair>();
			}

			_remarks.Clear();

			// The none entry carries the MTICLEARREMARK identifier. Because it is always added,
			// _remarks is never empty after this method.
			var tempRemark = new NordeRo.GlobalBooker.Models.NameIdentifierPair();
			tempRemark.Name = Resources.GetString(Resource.String.none);
			tempRemark.Identifier = "MTICLEARREMARK";
			_remarks.Add(tempRemark);

			if (remarks != null)
			{
				foreach (var remark in remarks)
				{
					_remarks.Add(remark);
				}
			}

			if (bookingDefaults?.AllowFreeFormRemarks == true)
			{
				// Inserted at index 0 after the rest are added, so it lands ahead of the none
				// entry.
				_remarks.Insert(0, new NordeRo.GlobalBooker.Models.NameIdentifierPair { Identifier = string.Empty, Name = string.Empty });
			}

			if (!string.IsNullOrWhiteSpace(_booking.Pickup?.Remark?.Name))
			{
				var selectedRemark = _remarks.FirstOrDefault(remark => string.CompareOrdinal(remark?.Identifier, _booking?.Pickup?.Identifier) == 0);

				if (selectedRemark != null)
				{
					selectedRemark.Name = _booking.Pickup.Remark.Name;
				}
			}
		}

		/// <summary>
		/// Recomputes the fleet settings and the rows of the details list from the service details
		/// of the pickup region. It must run after SetupRemarks, because the Remarks row depends on
		/// _remarks. A null serviceDetails leaves _fleetServiceSettings null and drops every row
		/// that depends on fleet settings.
		/// </summary>
		private void UpdateBookingItemTypes(NordeRo.GlobalBooker.Models.ServiceDetails serviceDetails)
		{
			// Matches the booking's fleet by ordinal identifier comparison; when nothing matches,
			// the field becomes null.
			_fleetServiceSettings = serviceDetails?.FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, _booking?.Fleet?.Identifier) == 0);

			_bookingItemTypes.Clear();

			// Details and PickupTime always come first; the remaining rows follow in the order
			// they are added below.
			_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Details);
			_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.PickupTime);

			// The booking number row appears only when a user reference exists.
			if (!string.IsNullOrWhiteSpace(_booking?.Identifier?.UserBookingReference))
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.BookingNumber);
			}

			// Split payment applies only to card bookings with the feature turned on. Active
			// bookings show the row to the owner, or when any invitation exists; finished bookings
			// show it only when at least one invitation was accepted.
			if (_booking?.PaymentMethod == NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card && NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.AppConfiguration.SplitPayEnabled)
			{
				if (_booking?.IsActive == true)
				{
					if ((_booking?.BookingOwner == true) || (_booking?.BookingStatus?.BookingOwner == true))
					{
						_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.SplitPayment);
					}
					else if (_booking?.SplitPaymentsList?.Count() > 0 || _booking?.BookingStatus?.SplitPayments?.Count > 0)
					{
						_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.SplitPayment);
					}
				}
				else
				{
					if (_booking?.SplitPaymentsList?.Count() > 0 || _booking?.BookingStatus?.SplitPayments?.Count > 0)
					{
						// Live-status invitations are preferred when there are any; otherwise the
						// booking's own list is used.
						var acceptedSplitPayments = _booking?.BookingStatus?.SplitPayments?.Count > 0 ? _booking?.BookingStatus?.SplitPayments?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList() : _booking?.SplitPaymentsList?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList();
						if (acceptedSplitPayments?.Count() > 0)
						{
							_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.SplitPayment);
						}
					}
				}
			}

			// The tracking row needs the feature turned on and an active booking.
			if (NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.AppConfiguration?.TrackMyTaxiEnabled == true)
			{
				if (_booking?.IsActive == true)
				{
					_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.TrackMyTaxi);
				}
			}

			_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.PaymentType);

			_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.CarType);

			// First pass: tips need a chosen tip, bid needs a Bid price, and quote needs a
			// positive Quote amount. Example: a card booking whose fleet enables tips with three
			// options, no tip chosen and a Quote of 20 gives showTips false, displayBid false and
			// displayQuote true. The fallback below then sets showTips true, so both Tip and Quote
			// rows are added.
			var showTips = _booking.PaymentMethod == NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card && _fleetServiceSettings?.TipsEnabled == true && serviceDetails?.Tips?.Count > 0 && _booking.Tip != null;
			var displayBid = _booking?.Destination != null && _booking?.Price?.Type == NordeRo.GlobalBooker.Models.BookingPriceType.Bid;
			var displayQuote = _booking?.Destination != null && _booking?.Price?.Type == NordeRo.GlobalBooker.Models.BookingPriceType.Quote && _booking?.Price?.Amount > 0;

			// Fallback when there is neither a chosen tip nor a bid. Tips show whenever the fleet
			// offers them on a card booking. Without a quote, a fixed-price fleet gets a bid row
			// once a destination and a positive estimate exist.
			if (!showTips && !displayBid)
			{
				if (_booking.PaymentMethod == NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card)
				{
					if (_fleetServiceSettings?.TipsEnabled == true)
					{
						showTips = serviceDetails?.Tips?.Count > 0;
					}
				}

				if (!displayQuote)
				{
					if (_fleetServiceSettings?.FixedPriceBidEnabled == true)
					{
						displayBid = _booking?.Destination != null && _booking?.Price?.Estimate > 0;
					}
				}
			}

			if (showTips)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Tip);
			}

			// Quote takes precedence, so the Bid and Quote rows never appear together.
			if (displayQuote)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Quote);
			}
			else if (displayBid)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Bid);
			}

			// The preferred service row appears for card bookings on fleets that enable it.
			if (_fleetServiceSettings?.PreferredServiceEnabled == true && _booking.PaymentMethod == NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.PreferredService);
			}

			// SetupRemarks always adds the none entry, so this row is present whenever
			// SetupRemarks has run first.
			if (_remarks?.Count > 0)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Remarks);
			}

			if (_booking?.IsPreferredDriver == true)
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.PreferredDriver);
			}

			if (!string.IsNullOrWhiteSpace(_booking?.PromoCode))
			{
				_bookingItemTypes.Add(NordeRo.GlobalBooker.Models.BookingItemType.Promocode);
			}

			// The flag is cleared first, so only the first call after it is set notifies the
			// adapter.
			if (_notifyOnBookingDetails)
			{
				_notifyOnBookingDetails = false;

				_bookingDetailsListAdapter.NotifyDataSetChanged();
			}
		}
		#endregion

		/// <summary>
		/// Binds every view and handler, then fills data in a fixed order: action bar, home flag,
		/// remarks, row types, title and UpdateUI. UpdateUI reads _isAHomeBooking for the contact
		/// buttons, so the flag must be set before it. The map itself arrives later through
		/// OnMapReady.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.BookingDetailsFragment, null);

			_rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

			var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

			if (toolbar != null)
			{
				toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
			}

			((AppCompatActivity)Activity).SetSupportActionBar(toolbar);

			var appBar = ((AppCompatActivity)Activity).SupportActionBar;
			appBar.SetDisplayHomeAsUpEnabled(true);

			// With the home icon set, no NavigationClick handler is attached here; otherwise the
			// toolbar's up arrow runs the back logic.
			if (_showHomeButton)
			{
				var bitmap = AppStyle.ImageOfHomeMenuIcon(new RectF(0, 0, 75, 75), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.menuIconColor)));
				appBar.SetHomeAsUpIndicator(new BitmapDrawable(base.Resources, bitmap));
			}
			else
			{
				toolbar.NavigationClick += (object sender, Android.Support.V7.Widget.Toolbar.NavigationClickEventArgs args) =>
				{
					OnBackButtonClick();
				};
			}

			_lblTitle = view.FindViewById<TextView>(Resource.Id.lblFragmentTitle);

			_btnShare = view.FindViewById<Button>(Resource.Id.btnShare);
			_btnShare.Click += (object sender, EventArgs args) =>
			{
				ShareButtonClicked();
			};

			_lblAddressInfo = view.FindViewById<TextView>(Resource.Id.lblAddressInfo);

			_rlRcci = view.FindViewById<RelativeLayout>(Resource.Id.rlRcci);

			// This is only the initial visibility. The UpdateUI call at the end of this method
			// hides the row for inactive bookings and shows it for active ones that have a code.
			_rlRcci.Visibility = !_booking.IsActive || !string.IsNullOrWhiteSpace(_booking.RCCISecurityCode?.Trim()) ? ViewStates.Visible : ViewStates.Gone;

			_lblSecurityCode = view.FindViewById<TextView>(Resource.Id.lblSecurityCode);
			_lblSecurityCode.Text = _booking.RCCISecurityCode;

			_infoIcon = view.FindViewById<NordeRo.GlobalBooker.CustomControl.InfoView>(Resource.Id.infoIcon);
			// The dialog formats the security code into the explanation text.
			_infoIcon.Click += (object sender, EventArgs args) =>
			{
				LORRIRIAAlertDialogFragment aDialog = new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.security_code), string.Format(Resources.GetString(Resource.String.security_code_info), _booking.RCCISecurityCode), null);
				aDialog.Show(FragmentManager, "RCCI info dialog");
			};

			_llDriverInfo = view.FindViewById<LinearLayout>(Resource.Id.llDriverInfo);

			_llContactDriverAcceptedScreen = view.FindViewById<LinearLayout>(Resource.Id.llContactDriverAcceptedScreen);
			_btnCallDriver = view.FindViewById<Button>(Resource.Id.btnCallDriver);
			_btnMessageDriver = view.FindViewById<Button>(Resource.Id.btnMessageDriver);
			_btnCallDriver.Click += (object sender, EventArgs args) =>
			{
				CallDriver();
			};

			_btnMessageDriver.Click += (object sender, EventArgs args) =>
			{
				MessageDriver();
			};

			_imgDriverPhoto = view.FindViewById<ImageView>(Resource.Id.imgDriverPhoto);
			_lblDriverName = view.FindViewById<TextView>(Resource.Id.lblDriverName);

			// The map fragment is declared in the layout and found through ChildFragmentManager.
			// GetMapAsync calls OnMapReady on this fragment once the map is available.
			_mapFragment = (Android.Gms.Maps.SupportMapFragment)ChildFragmentManager.FindFragmentById(Resource.Id.map);
			_mapFragment.GetMapAsync(this);

			_mapAccessoryView = view.FindViewById<MapAccessoryView>(Resource.Id.btnExpandCollapse);
			// Toggles the panel. This button and a tap on the Details row both go through
			// ShowHideDetails.
			_mapAccessoryView.Click += (object sender, EventArgs args) =>
			{
				ShowHideDetails(!_hideDetails);
			};

			_llBookingDetails = view.FindViewById<LinearLayout>(Resource.Id.llBookingDetails);

			_rvBookingDetails = view.FindViewById<RecyclerView>(Resource.Id.rvBookingDetails);

			// Map-only layout for Accepted or PickedUp bookings, as decided in the constructor.
			if (_hideDetailsView)
			{
				_rvBookingDetails.Visibility = ViewStates.Gone;
				_llBookingDetails.Visibility = ViewStates.Gone;
				_mapAccessoryView.Visibility = ViewStates.Gone;
			}

			// The adapter reads the shared _bookingItemTypes list and gets row text from this
			// fragment through CallingFragment. Taps on Remarks, SplitPayment and TrackMyTaxi set
			// their flag under its lock and return if it was already set, so a quick double tap
			// opens one screen. The method that opens the screen clears the flag.
			_bookingDetailsListAdapter = new BookingDetailsListAdapter(_bookingItemTypes, CallingFragment, (type) =>
			{
				switch (type)
				{
					case NordeRo.GlobalBooker.Models.BookingItemType.Details:

						// A Details tap collapses the panel and shows the route.
						ShowHideDetails(true);
						break;

					case NordeRo.GlobalBooker.Models.BookingItemType.Remarks:
						lock (_remarksLock)
						{
							if (_remarksClicked)
							{
								return;
							}
							_remarksClicked = true;
						}

						ShowRemarks();
						break;

					case NordeRo.GlobalBooker.Models.BookingItemType.SplitPayment:

						lock (_splitPaymentLock)
						{
							if (_splitPaymentClicked)
							{
								return;
							}
							_splitPaymentClicked = true;
						}

						ShowSplitPayments(false, true);
						break;

					case NordeRo.GlobalBooker.Models.BookingItemType.TrackMyTaxi:

						lock (_trackMyTaxiLock)
						{
							if (_trackMyTaxiClicked)
							{
								return;
							}
							_trackMyTaxiClicked = true;
						}

						ShowTrackMyTaxi(false, true);
						break;
				}
			});


			var booking_llm = new LinearLayoutManager(Activity, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false);
			_rvBookingDetails.SetLayoutManager(booking_llm);
			_rvBookingDetails.SetAdapter(_bookingDetailsListAdapter);
			_rvBookingDetails.SetItemAnimator(new DefaultItemAnimator());
			var decoration = new BookingDetailsItemDecoration(_rvBookingDetails.Context);
			_rvBookingDetails.AddItemDecoration(decoration);

			// The list may still be empty here; its rows are filled by UpdateBookingItemTypes
			// below or in the service-details callback.
			_bookingDetailsListAdapter.NotifyDataSetChanged();

			_progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

			_bottomView = view.FindViewById<View>(Resource.Id.bottomView);
			_rlButtonView = view.FindViewById<RelativeLayout>(Resource.Id.rlButtonView);
			_llCancel = view.FindViewById<LinearLayout>(Resource.Id.llCancel);
			_btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
			_btnCancel.Click += (object sender, EventArgs args) =>
			{
				CancelBooking();
			};

			_cvAcceptReject = view.FindViewById<CardView>(Resource.Id.cvAcceptReject);
			_btnAccept = view.FindViewById<Button>(Resource.Id.btnAccept);
			_btnAccept.Click += (object sender, EventArgs args) =>
			{
				AcceptInvitationPressed();
			};

			_btnReject = view.FindViewById<Button>(Resource.Id.btnReject);
			_btnReject.Click += (object sender, EventArgs args) =>
			{
				RejectInvitationPressed();
			};

			// Runs after all button views are bound, because it sets their visibility.
			UpdateActionButton();

			var model = GlobalBookerModel.Instance;

			_isAHomeBooking = model.IsHomeLocation(_booking?.Pickup?.Address?.GEOLocation);

			// Home bookings use the cached home service details at once. Roaming bookings wait for
			// GetServiceDetails, which calls UpdateBookingItemTypes and, through
			// _notifyOnBookingDetails, refreshes the adapter.
			if (_isAHomeBooking)
			{
				SetupRemarks(true);

				UpdateBookingItemTypes(model.HomeServiceDetails);
			}
			else
			{
				SetupRemarks(false);

				_notifyOnBookingDetails = true;
				// Until this callback runs, the details list stays empty on the roaming path.
				model.GetServiceDetails(_booking?.Pickup?.Address?.GEOLocation, false, UpdateBookingItemTypes);
			}

			UpdateTitle();

			UpdateUI();

			return view;
		}

		#region UI
		/// <summary>
		/// The title is the booking's status text; whether the share button shows comes from
		/// CanShowActionButton.
		/// </summary>
		private void UpdateTitle()
		{
			_lblTitle.Text = _booking.DisplayStatusText;
			_btnShare.Visibility = CanShowActionButton() ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Rebuilds the map and the summary for the current status. Pre-trip, past, cancelled,
		/// completed and invitation bookings show pickup and destination. Accepted shows the
		/// driver, the vehicle with its ETA, the booking number and the registration. PickedUp
		/// shows the driver, the vehicle, the booking number, the pickup and the destination. Any
		/// other status changes only the security code row. Markers are added only once the map
		/// exists.
		/// </summary>
		private void UpdateUI()
		{
			// Security code row: an active booking shows it once a code arrives; an inactive
			// booking always hides it.
			if (_booking.IsActive)
			{
				if (_rlRcci.Visibility == ViewStates.Gone)
				{
					if (!string.IsNullOrWhiteSpace(_booking?.RCCISecurityCode))
					{
						_rlRcci.Visibility = ViewStates.Visible;
					}
				}
			}
			else
			{
				_rlRcci.Visibility = ViewStates.Gone;
			}

			// Pre-trip, past and end states share one layout, with map gestures turned off.
			if (_booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Dispatched || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Future || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Past || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Pending || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.NoPickup || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Cancelled || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Completed || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Invitation)
			{
				if (_map?.UiSettings != null)
				{
					_map.UiSettings.RotateGesturesEnabled = false;
					_map.UiSettings.ScrollGesturesEnabled = false;
					_map.UiSettings.TiltGesturesEnabled = false;
					_map.UiSettings.ZoomGesturesEnabled = false;
				}

				_llDriverInfo.Visibility = ViewStates.Gone;
				_llContactDriverAcceptedScreen.Visibility = ViewStates.Gone;

				// Finished bookings clear the map and hide the expand button. Active ones get
				// markers, each created once.
				if (!_booking.IsActive)
				{
					_mapAccessoryView.Visibility = ViewStates.Gone;

					_map?.Clear();
				}
				else
				{
					if (_map != null)
					{
						if (_pickupMarker == null)
						{
							var pickupMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
							// The pickup must have coordinates; nothing checks for them here.
							pickupMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.Pickup.Address.GEOLocation.Latitude, _booking.Pickup.Address.GEOLocation.Longitude));
							pickupMarkerOptions.Anchor(0.5f, 0.5f);
							int[] colorsOne1 = { Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorOne)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorTwo)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorThree)) };
							float[] positionsOne1 = { 0.0f, 0.38f, 1.0f };
							var drawBitmap = AppStyle.ImageOfUserLocation(new RectF(0, 0, 80, 80), new PaintCodeGradient(colorsOne1, positionsOne1));
							pickupMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));
							// RunOnUiThread runs the action at once when already on the UI thread,
							// as it is from OnCreateView and OnStatusUpdate, so the field is set
							// before the next check.
							Activity?.RunOnUiThread(() =>
							{
								_pickupMarker = _map?.AddMarker(pickupMarkerOptions);
							});
						}

						// The destination marker is added only for a valid destination, and only
						// once.
						if (_booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true && _destinationMarker == null)
						{
							var dropOffMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
							dropOffMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.Destination.Address.GEOLocation.Latitude, _booking.Destination.Address.GEOLocation.Longitude));
							dropOffMarkerOptions.Anchor(0.5f, 0.5f);

							var drawBitmap = AppStyle.ImageOfCircleView(new RectF(0, 0, 30, 30), Resources.GetColor(Resource.Color.colorBlue));
							dropOffMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));

							Activity?.RunOnUiThread(() =>
							{
								_destinationMarker = _map?.AddMarker(dropOffMarkerOptions);
							});
						}
					}
				}

				// Builds the summary text and its colour spans. Each offset is the buffer length
				// minus one, which points at the newline just before a section, and each span
				// covers that newline plus the section text. For a six-character label, "\n" gives
				// start 0; after the label and "\n" the buffer is 8 long, so startaddress is 7.
				// The label span then runs from 0 to 7, and the address span from 7 to 7 plus the
				// address length plus one.
				var builder = new System.Text.StringBuilder();
				builder.Append("\n");
				var Text = builder.ToString();
				var length_string = Text?.Length - 1;
				var start = length_string;
				builder.Append(Resources.GetString(Resource.String.pickup).ToUpper());
				builder.Append("\n");
				var Text2 = builder.ToString();
				var length_string_address = Text2?.Length - 1;
				var startaddress = length_string_address;
				// The two address lines are joined with ", " only when both are non-blank;
				// otherwise they are concatenated, so a single line appears as it is.
				var primaryString = !string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine1) && !string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine2) ? _booking?.Pickup?.Address?.AddressLine1 + ", " + _booking?.Pickup?.Address?.AddressLine2 : _booking?.Pickup?.Address?.AddressLine1 + _booking?.Pickup?.Address?.AddressLine2;
				var output_length_string = primaryString?.Length;
				builder.Append(primaryString.ToUpper());
				var makeColorUpperText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewHeadTextColor));
				var makeColorLowerText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewDetailColor));

				SpannableStringBuilder str = null;
				// The destination section, with its own heading and spans, is added only for a
				// valid destination.
				if (_booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
				{
					builder.Append("\n" + "\n");
					var Text5 = builder.ToString();
					var length_string_2 = Text5?.Length - 1;
					var start2 = length_string_2;
					var upperStr = Resources.GetString(Resource.String.destination).ToUpper();
					var upperStr_length_string_2 = upperStr.Length;
					builder.Append(upperStr);
					builder.Append("\n");
					var Text6 = builder.ToString();
					var length_string_address6 = Text6?.Length - 1;
					var startaddress2 = length_string_address6;
					var upperStrDropAdress6 = !string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine1) && !string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine2) ? _booking?.Destination?.Address?.AddressLine1 + ", " + _booking?.Destination?.Address?.AddressLine2 : _booking?.Destination?.Address?.AddressLine1 + _booking?.Destination?.Address?.AddressLine2;
					var output_length_string_2 = upperStrDropAdress6?.Length;
					builder.Append(upperStrDropAdress6.ToUpper());
					builder.Append("\n");

					str = new Android.Text.SpannableStringBuilder(builder.ToString());
					// The end of the heading span uses the length of the resource label before it
					// is upper-cased.
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start, (int)(start + (Resources.GetString(Resource.String.pickup).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress, (int)(startaddress + output_length_string + 1), Android.Text.SpanTypes.ExclusiveExclusive);

					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start2, (int)(start2 + upperStr_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress2, (int)(startaddress2 + output_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				}
				else
				{
					builder.Append("\n");

					str = new Android.Text.SpannableStringBuilder(builder.ToString());
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start, (int)(start + (Resources.GetString(Resource.String.pickup).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress, (int)(startaddress + output_length_string + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				}

				// BufferType.Spannable keeps the colour spans on the label.
				_lblAddressInfo.SetText(str, TextView.BufferType.Spannable);

				// These two views are shown for every status in this group, whatever OnCreateView
				// set.
				_llBookingDetails.Visibility = ViewStates.Visible;
				_rvBookingDetails.Visibility = ViewStates.Visible;
			}
			else if (_booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Accepted)
			{
				// Accepted: gestures come back on, and the details list gives way to the driver
				// panel.
				if (_map?.UiSettings != null)
				{
					_map.UiSettings.RotateGesturesEnabled = true;
					_map.UiSettings.ScrollGesturesEnabled = true;
					_map.UiSettings.ZoomGesturesEnabled = true;
				}

				_rvBookingDetails.Visibility = ViewStates.Gone;
				_llBookingDetails.Visibility = ViewStates.Gone;
				_mapAccessoryView.Visibility = ViewStates.Gone;

				_llDriverInfo.Visibility = ViewStates.Visible;

				if (_booking.Driver?.DriverPhoto != null)
				{
					var driverPhotoBitmap = BitmapFactory.DecodeByteArray(_booking.Driver.DriverPhoto, 0, _booking.Driver.DriverPhoto.Length);
					_imgDriverPhoto.SetImageBitmap(driverPhotoBitmap);
					// The name is read from the live-status driver, not from _booking.Driver.
					_lblDriverName.Text = _booking?.BookingStatus?.Driver?.DriverName;
				}
				else
				{
					if (_booking?.Driver?.DriverPhotoExists == true)
					{
						GetDriverPhoto();
					}
				}

				ShowHideMessageCallDriverOption();

				if (_map != null)
				{
					if (_pickupMarker == null)
					{
						var pickupMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
						pickupMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.Pickup.Address.GEOLocation.Latitude, _booking.Pickup.Address.GEOLocation.Longitude));
						pickupMarkerOptions.Anchor(0.5f, 0.5f);
						int[] colorsOne1 = { Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorOne)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorTwo)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.locationPinOuterFillColorThree)) };
						float[] positionsOne1 = { 0.0f, 0.38f, 1.0f };
						var drawBitmap = AppStyle.ImageOfUserLocation(new RectF(0, 0, 80, 80), new PaintCodeGradient(colorsOne1, positionsOne1));
						pickupMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));

						Activity?.RunOnUiThread(() =>
						{
							_pickupMarker = _map?.AddMarker(pickupMarkerOptions);
						});
					}

					// The vehicle marker is drawn only when the live status carries a vehicle,
					// whose GEOLocation must then be set.
					if (_booking.BookingStatus?.Vehicle != null)
					{
						// The ETA is shown in whole minutes, using Math.Round's default
						// round-half-to-even. 2.6 gives 3 and "3 mins", 2.5 gives 2, 1.2 gives 1
						// with the singular label, and anything below 0.5 gives 0, which hides the
						// info window. A missing ETA counts as 0.
						var vehicleETA = (int)Math.Round(_booking.BookingStatus?.Vehicle?.VehicleETAInMinutes ?? 0.0, 0);
						var vehicleETADisplay = string.Format("{0} {1}", vehicleETA, vehicleETA > 1 ? Resources.GetString(Resource.String.mins) : Resources.GetString(Resource.String.min));

						if (_vehicleMarker == null)
						{
							var vehicleMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
							vehicleMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.BookingStatus.Vehicle.GEOLocation.Latitude, _booking.BookingStatus.Vehicle.GEOLocation.Longitude));
							vehicleMarkerOptions.Anchor(0.5f, 0.5f);

							var drawBitmap = AppStyle.ImageOfVehicleMarker(new RectF(0, 0, 80, 80), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.nearbyVehicleFillColor)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.nearbyVehicleInnerFillColor)));
							vehicleMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));

							Activity?.RunOnUiThread(() =>
							{
								_vehicleMarker = _map?.AddMarker(vehicleMarkerOptions);
							});
						}
						else
						{
							Activity?.RunOnUiThread(() =>
							{
								_vehicleMarker.Position = new Android.Gms.Maps.Model.LatLng(_booking.BookingStatus.Vehicle.GEOLocation.Latitude, _booking.BookingStatus.Vehicle.GEOLocation.Longitude);
							});
						}

						// Posted after the marker creation, so _vehicleMarker is already set when
						// this runs on the UI thread.
						Activity?.RunOnUiThread(() =>
						{
							if (vehicleETA > 0)
							{
								_vehicleMarker.SetInfoWindowAnchor(0.4f, -0.1f);
								_vehicleMarker.Title = vehicleETADisplay;
								_vehicleMarker.ShowInfoWindow();
							}
							else
							{
								_vehicleMarker.HideInfoWindow();
							}
						});
					}

					// Fits the camera to whichever markers exist.
					AcceptedPickedUpZoom();
				}

				var builder = new System.Text.StringBuilder();
				builder.Append("\n");
				var Text = builder.ToString();
				var length_string = Text?.Length - 1;
				var start = length_string;
				builder.Append(Resources.GetString(Resource.String.booking).ToUpper());
				builder.Append("\n");
				var Text2 = builder.ToString();
				var length_string_address = Text2?.Length - 1;
				var startaddress = length_string_address;
				// The booking number is shown with a leading #. The next section shows the car
				// label and the registration, preferring the live vehicle registration
				// (upper-cased) over the booking's own. With neither, both strings stay empty and
				// the section holds only its newlines.
				var primaryString = "#" + _booking.Identifier?.UserBookingReference;
				var output_length_string = primaryString?.Length;
				builder.Append(primaryString.ToUpper());
				var makeColorUpperText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewHeadTextColor));
				var makeColorLowerText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewDetailColor));
				builder.Append("\n" + "\n");
				var Text5 = builder.ToString();
				var length_string_2 = Text5?.Length - 1;
				var start2 = length_string_2;
				var upperStr = String.Empty;
				var secondaryString = String.Empty;

				if (!string.IsNullOrWhiteSpace(_booking.BookingStatus?.Vehicle?.Registration))
				{
					upperStr = GlobalBookerModel.Instance.AppConfiguration.CarLabel;

					secondaryString = _booking.BookingStatus?.Vehicle?.Registration.ToUpper();
				}
				else if (!string.IsNullOrWhiteSpace(_booking.VehicleRegistration))
				{
					upperStr = GlobalBookerModel.Instance.AppConfiguration.CarLabel;

					secondaryString = _booking.VehicleRegistration;
				}

				// upperStr is never null here, so its length is 0 when there is no registration.
				var upperStr_length_string_2 = upperStr.Length;

				builder.Append(upperStr);
				builder.Append("\n");
				var Text6 = builder.ToString();
				var length_string_address6 = Text6?.Length - 1;
				var startaddress2 = length_string_address6;
				var output_length_string_2 = secondaryString?.Length;
				builder.Append(secondaryString);
				builder.Append("\n");

				var str = new Android.Text.SpannableStringBuilder(builder.ToString());
				str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start, (int)(start + (Resources.GetString(Resource.String.booking).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress, (int)(startaddress + output_length_string + 1), Android.Text.SpanTypes.ExclusiveExclusive);

				str.SetSpan(new ForegroundColorSpan(makeColorUpperText), (int)start2, (int)(start2 + upperStr_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				str.SetSpan(new ForegroundColorSpan(makeColorLowerText), (int)startaddress2, (int)(startaddress2 + output_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);

				_lblAddressInfo.SetText(str, TextView.BufferType.Spannable);
			}
			else if (_booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.PickedUp)
			{
				// PickedUp: gestures come back on, the pickup marker is removed, and the
				// destination and vehicle markers remain.
				if (_map?.UiSettings != null)
				{
					_map.UiSettings.RotateGesturesEnabled = true;
					_map.UiSettings.ScrollGesturesEnabled = true;
					_map.UiSettings.ZoomGesturesEnabled = true;
				}

				// _pickupMarker still holds the removed marker, so the null checks elsewhere do
				// not add it again.
				_pickupMarker?.Remove();

				if (_map != null)
				{
					if (_booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true && _destinationMarker == null)
					{
						var dropOffMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
						dropOffMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.Destination.Address.GEOLocation.Latitude, _booking.Destination.Address.GEOLocation.Longitude));
						dropOffMarkerOptions.Anchor(0.5f, 0.5f);

						var drawBitmap = AppStyle.ImageOfCircleView(new RectF(0, 0, 30, 30), Resources.GetColor(Resource.Color.colorBlue));
						dropOffMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));

						Activity?.RunOnUiThread(() =>
						{
							_destinationMarker = _map?.AddMarker(dropOffMarkerOptions);
						});
					}

					if (_booking.BookingStatus?.Vehicle != null)
					{
						if (_vehicleMarker == null)
						{
							var vehicleMarkerOptions = new Android.Gms.Maps.Model.MarkerOptions();
							vehicleMarkerOptions.SetPosition(new Android.Gms.Maps.Model.LatLng(_booking.BookingStatus.Vehicle.GEOLocation.Latitude, _booking.BookingStatus.Vehicle.GEOLocation.Longitude));
							vehicleMarkerOptions.Anchor(0.5f, 0.5f);

							var drawBitmap = AppStyle.ImageOfVehicleMarker(new RectF(0, 0, 80, 80), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.nearbyVehicleFillColor)), Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.nearbyVehicleInnerFillColor)));
							vehicleMarkerOptions.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(drawBitmap));

							Activity?.RunOnUiThread(() =>
							{
								_vehicleMarker = _map?.AddMarker(vehicleMarkerOptions);
							});
						}
						else
						{
							// Hides the ETA info window that the Accepted branch may have shown.
							Activity?.RunOnUiThread(() =>
							{
								_vehicleMarker.HideInfoWindow();
								_vehicleMarker.Position = new Android.Gms.Maps.Model.LatLng(_booking.BookingStatus.Vehicle.GEOLocation.Latitude, _booking.BookingStatus.Vehicle.GEOLocation.Longitude);
							});
						}
					}

					AcceptedPickedUpZoom();
				}

				_rvBookingDetails.Visibility = ViewStates.Gone;
				_llBookingDetails.Visibility = ViewStates.Gone;
				_mapAccessoryView.Visibility = ViewStates.Gone;

				_llDriverInfo.Visibility = ViewStates.Visible;

				// Call and message buttons are hidden once the rider is picked up.
				_llContactDriverAcceptedScreen.Visibility = ViewStates.Gone;

				if (_booking.Driver?.DriverPhoto != null)
				{
					var driverPhotoBitmap = BitmapFactory.DecodeByteArray(_booking.Driver.DriverPhoto, 0, _booking.Driver.DriverPhoto.Length);
					_imgDriverPhoto.SetImageBitmap(driverPhotoBitmap);
					_lblDriverName.Text = _booking?.BookingStatus?.Driver?.DriverName;
				}
				else
				{
					if (_booking?.Driver?.DriverPhotoExists == true)
					{
						GetDriverPhoto();
					}
				}

				// Uses the same offset scheme as the first branch, with a booking-number section
				// before the pickup and destination sections.
				var builder = new System.Text.StringBuilder();

				builder.Append("\n");
				var Text = builder.ToString();
				var length_string = Text?.Length - 1;
				var start = length_string;
				builder.Append(Resources.GetString(Resource.String.booking).ToUpper());
				builder.Append("\n");
				var Text2 = builder.ToString();
				var length_string_address = Text2?.Length - 1;
				var startaddress = length_string_address;
				var primaryString = "#" + _booking.Identifier?.UserBookingReference;
				var output_length_string = primaryString?.Length;
				builder.Append(primaryString.ToUpper());
				var makeColorUpperText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewHeadTextColor));
				var makeColorLowerText = Android.Graphics.Color.ParseColor(base.Resources.GetString(Resource.String.bookingTopViewDetailColor));
				builder.Append("\n" + "\n");
				var Text3 = builder.ToString();
				var startPickup = Text3?.Length - 1;
				builder.Append(Resources.GetString(Resource.String.pickup).ToUpper());
				builder.Append("\n");
				var Text4 = builder.ToString();
				var length_string_pickup = Text4?.Length - 1;
				var startPickupAddress = length_string_pickup;
				var pickupAddress = !string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine1) && !string.IsNullOrWhiteSpace(_booking?.Pickup?.Address?.AddressLine2) ? _booking?.Pickup?.Address?.AddressLine1 + ", " + _booking?.Pickup?.Address?.AddressLine2 : _booking?.Pickup?.Address?.AddressLine1 + _booking?.Pickup?.Address?.AddressLine2;
				var output_length_pickup = pickupAddress?.Length;
				builder.Append(pickupAddress.ToUpper());

				SpannableStringBuilder str = null;

				// The destination section is added only for a valid destination, as in the first
				// branch.
				if (_booking?.Destination?.Address?.GEOLocation?.IsValidLocation() == true)
				{
					builder.Append("\n" + "\n");
					var Text5 = builder.ToString();
					var length_string_2 = Text5?.Length - 1;
					var start2 = length_string_2;
					var upperStr = Resources.GetString(Resource.String.destination).ToUpper();
					var upperStr_length_string_2 = upperStr.Length;
					builder.Append(upperStr);
					builder.Append("\n");
					var Text6 = builder.ToString();
					var length_string_address6 = Text6?.Length - 1;
					var startaddress2 = length_string_address6;
					var destinationAddress = !string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine1) && !string.IsNullOrWhiteSpace(_booking?.Destination?.Address?.AddressLine2) ? _booking?.Destination?.Address?.AddressLine1 + ", " + _booking?.Destination?.Address?.AddressLine2 : _booking?.Destination?.Address?.AddressLine1 + _booking?.Destination?.Address?.AddressLine2;
					var output_length_string_2 = destinationAddress?.Length;
					builder.Append(destinationAddress.ToUpper());
					builder.Append("\n");

					str = new Android.Text.SpannableStringBuilder(builder.ToString());
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start, (int)(start + (Resources.GetString(Resource.String.booking).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress, (int)(startaddress + output_length_string + 1), Android.Text.SpanTypes.ExclusiveExclusive);

					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)startPickup, (int)(startPickup + (Resources.GetString(Resource.String.pickup).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startPickupAddress, (int)(startPickupAddress + output_length_pickup + 1), Android.Text.SpanTypes.ExclusiveExclusive);

					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start2, (int)(start2 + upperStr_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress2, (int)(startaddress2 + output_length_string_2 + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				}
				else
				{
					builder.Append("\n");

					str = new Android.Text.SpannableStringBuilder(builder.ToString());
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)start, (int)(start + (Resources.GetString(Resource.String.booking).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startaddress, (int)(startaddress + output_length_string + 1), Android.Text.SpanTypes.ExclusiveExclusive);

					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorUpperText), (int)startPickup, (int)(startPickup + (Resources.GetString(Resource.String.pickup).Length) + 1), Android.Text.SpanTypes.ExclusiveExclusive);
					str.SetSpan(new Android.Text.Style.ForegroundColorSpan(makeColorLowerText), (int)startPickupAddress, (int)(startPickupAddress + output_length_pickup + 1), Android.Text.SpanTypes.ExclusiveExclusive);
				}

				_lblAddressInfo.SetText(str, TextView.BufferType.Spannable);
			}
		}

		/// <summary>
		/// Toggles the details panel. Hiding it shows the route. Showing it removes the drawn
		/// route, waits 500 ms, drops the route padding and zooms back to the pickup. The method is
		/// async void, so callers do not wait for the zoom.
		/// </summary>
		private async void ShowHideDetails(bool hide)
		{
			_hideDetails = hide;
			_llBookingDetails.Visibility = _hideDetails ? ViewStates.Gone : ViewStates.Visible;

			if (hide)
			{
				ShowRoute();
			}
			else
			{
				// Removes only the polyline most recently added by ShowRoute.
				_route?.Remove();

				await Task.Delay(500);

				_map?.SetPadding(0, 0, 0, 0);

				Utils.Utils.Instance.ZoomMap(_map, new Android.Gms.Maps.Model.LatLng((_booking?.Pickup?.Address?.GEOLocation?.Latitude).Value, (_booking?.Pickup?.Address?.GEOLocation?.Longitude).Value));
			}
		}

		/// <summary>
		/// Opens the split-payment screen when the contacts permission is granted or
		/// checkPermission is false. Otherwise it records the request and asks for the permission
		/// on a background task. OnRequestPermissionsResult calls back with checkPermission false,
		/// so the screen opens even when permission was denied, and permissionGranted tells the
		/// screen which case applies.
		/// </summary>
		private void ShowSplitPayments(System.Boolean permissionGranted = false, System.Boolean checkPermission = true)
		{
			if (!permissionGranted)
			{
				// A detached fragment has no activity, and this then counts as not granted.
				permissionGranted = Activity?.CheckSelfPermission(Android.Manifest.Permission.ReadContacts) == Android.Content.PM.Permission.Granted;
			}

			if (permissionGranted || !checkPermission)
			{
				// New invitations are allowed only for the owner of an active booking.
				// didPayForFare is true when either the booking or its live status says Completed.
				var canAddNewRequests = (_booking?.BookingOwner == true || _booking?.BookingStatus?.BookingOwner == true) && _booking?.IsActive == true;
				var didPayForFare = _booking?.BookingStatus?.DisplayStatus == NordeRo.GlobalBooker.Models.DispatchStatus.Completed || _booking?.DisplayStatus == NordeRo.GlobalBooker.Models.DispatchStatus.Completed;
				var invitations = new System.Collections.Generic.List<NordeRo.GlobalBooker.Models.SplitPayment> { };
				// Active bookings list every invitation, taking the live status first; finished
				// bookings list only accepted ones.
				if (_booking?.IsActive == true)
				{
					if (_booking?.BookingStatus?.SplitPayments?.Count > 0)
					{
						invitations = _booking?.BookingStatus?.SplitPayments;
					}
					else if (_booking?.SplitPaymentsList?.Count > 0)
					{
						invitations = _booking?.SplitPaymentsList;
					}
				}
				else
				{
					if (_booking?.SplitPaymentsList?.Count > 0 || _booking?.BookingStatus?.SplitPayments?.Count > 0)
					{
						invitations = _booking?.BookingStatus?.SplitPayments?.Count > 0 ? _booking?.BookingStatus?.SplitPayments?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList() : _booking?.SplitPaymentsList?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList();
					}
				}

				// Cleared before the screen opens, so a later tap can open it again.
				lock (_splitPaymentLock)
				{
					_splitPaymentClicked = false;
				}

				// The callback receives the chosen phone numbers. It copies them, drops numbers
				// already invited in a non-rejected state, closes the screen and sends what
				// remains. Example: with A, B and C chosen, A pending and B rejected, A is removed
				// and B and C are sent, so a rejected number can be invited again. Nothing is sent
				// when the list ends up empty.
				FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new SplitPaymentsFragment(invitations, canAddNewRequests, didPayForFare, _booking?.CurrencySymbol, permissionGranted, (System.Collections.Generic.List<System.String> selectedInvitations, SplitPaymentsFragment fragment) =>
				{
					var updatedInvitations = new System.Collections.Generic.List<string>();

					// The numbers are cloned into a fresh list, so the removals below leave the
					// screen's list alone; that list is cleared afterwards.
					foreach (var phoneNumber in selectedInvitations)
					{
						updatedInvitations.Add(phoneNumber?.Clone() as string);
					}

					// Live-status invitations take precedence; the booking's own list is checked
					// only when the status has none.
					if (_booking?.BookingStatus?.SplitPayments?.Count > 0 || _booking?.SplitPaymentsList?.Count > 0)
					{
						if (_booking?.BookingStatus?.SplitPayments?.Count > 0)
						{
							foreach (var splitPayment in _booking?.BookingStatus?.SplitPayments)
							{
								// Numbers match only by exact ordinal comparison with
								// MatchingPhoneNumber, so the same number written in another
								// format is not matched.
								var mySplitPayment = updatedInvitations?.FindAll(t => string.CompareOrdinal(t, splitPayment?.MatchingPhoneNumber) == 0 && splitPayment.RequestStatus != NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Rejected);
								if (mySplitPayment?.Count > 0)
								{
									foreach (var item in mySplitPayment)
									{
										updatedInvitations.Remove(item);
									}
								}
							}
						}
						else if (_booking?.SplitPaymentsList?.Count > 0)
						{
							foreach (var splitPayment in _booking?.SplitPaymentsList)
							{
								var mySplitPayment = updatedInvitations?.FindAll(t => string.CompareOrdinal(t, splitPayment?.MatchingPhoneNumber) == 0 && splitPayment.RequestStatus != NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Rejected);
								if (mySplitPayment?.Count > 0)
								{
									foreach (var item in mySplitPayment)
									{
										updatedInvitations.Remove(item);
									}
								}
							}
						}
					}

					selectedInvitations?.Clear();
					selectedInvitations = null;

					FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment);

					if (updatedInvitations?.Count > 0)
					{
						Activity?.RunOnUiThread(() =>
						{
							_progressBar.Visibility = ViewStates.Visible;
						});

						// The spinner shows while the request runs and is hidden in its completion
						// callback.
						GlobalBookerModel.Instance.RequestSplitPayment(_booking.Identifier, updatedInvitations, () =>
						{
							Activity?.RunOnUiThread(() =>
							{
								_progressBar.Visibility = ViewStates.Gone;
							});
						});
					}
				}));
			}
			else
			{
				// The flag tells OnRequestPermissionsResult to open this screen, also when the
				// share button asked. This runs off the UI thread. RequestContactsPermission
				// marshals only the snackbar onto the UI thread.
				lock (_splitPaymentLock)
				{
					_splitPaymentClicked = true;
				}
				Task.Factory.StartNew(RequestContactsPermission);
			}
		}

		/// <summary>
		/// Opens the remarks picker on copies, so edits there change neither _remarks nor the
		/// booking until a choice comes back. A remark with no identifier, or with identifier "-1",
		/// is custom text; it is shown by filling in the free-form entry.
		/// </summary>
		private void ShowRemarks()
		{
			lock (_remarksLock)
			{
				_remarksClicked = false;
			}

			var copyRemarks = new System.Collections.Generic.List<NameIdentifierPair>();
			if (_remarks?.Count > 0)
			{
				foreach (var remark in _remarks)
				{
					copyRemarks.Add(remark?.Clone() as NordeRo.GlobalBooker.Models.NameIdentifierPair);
				}
			}

			if (!string.IsNullOrWhiteSpace(_booking?.Pickup?.Remark?.Name))
			{
				if (string.IsNullOrWhiteSpace(_booking?.Pickup?.Remark?.Identifier) || _booking?.Pickup?.Remark?.Identifier == "-1")
				{
					// Index 0 carries a custom remark only when it is the free-form entry, i.e.
					// has an empty identifier.
					if (copyRemarks?.FirstOrDefault() != null)
					{
						if (string.IsNullOrWhiteSpace(copyRemarks?.ElementAt(0).Identifier))
						{
							copyRemarks.ElementAt(0).Name = _booking?.Pickup?.Remark?.Name;
						}
					}
				}
			}

			// The current remark is cloned for the picker as well. When a choice returns, the
			// picker closes. If the chosen name equals the current one, nothing is sent; otherwise
			// the booking's remark is replaced and the update is sent with the other update fields
			// null.
			FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new RemarksFragment(_booking?.Pickup?.Remark?.Clone() as NameIdentifierPair, copyRemarks, (NordeRo.GlobalBooker.Models.NameIdentifierPair remark, RemarksFragment fragment) =>
			{
				Activity?.RunOnUiThread(() =>
				{
					_progressBar.Visibility = ViewStates.Visible;
				});

				// The choice is cloned before the picker is removed, so the booking keeps its own
				// copy.
				var selectedRemark = remark?.Clone() as NordeRo.GlobalBooker.Models.NameIdentifierPair;

				FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment);
				Activity?.RunOnUiThread(() =>
				{
					_progressBar.Visibility = ViewStates.Gone;
				});

				if (selectedRemark?.Name == _booking?.Pickup?.Remark?.Name)
				{
					return;
				}

				// An empty pair stands in when no remark came back. The pickup itself must exist,
				// because the remark is assigned to it directly.
				_booking.Pickup.Remark = selectedRemark ?? new NordeRo.GlobalBooker.Models.NameIdentifierPair { Identifier = "", Name = "" };

				GlobalBookerModel.Instance.UpdateBooking(_booking, null, null, _booking.IsPreferredService, _booking.Pickup.Remark, null, (isSuccess, message) =>
				{
					// The list is refreshed only on success, but the returned message is shown
					// either way.
					if (isSuccess)
					{
						_bookingDetailsListAdapter.NotifyDataSetChanged();
					}

					LORRIRIAAlertDialogFragment aDialog = new LORRIRIAAlertDialogFragment("Update Booking", message, null);
					aDialog.Show(FragmentManager, "Booking Update Dialog");
				});
			}), false);
		}

		/// <summary>
		/// Follows the same permission flow as ShowSplitPayments. Existing tracking contacts are
		/// listed only for active bookings, and chosen numbers that are already tracking are
		/// dropped before the rest are sent. Example: choosing A and B, with A already tracked,
		/// sends only B; choosing only tracked numbers sends nothing.
		/// </summary>
		private void ShowTrackMyTaxi(System.Boolean permissionGranted = false, System.Boolean checkPermission = true)
		{
			if (!permissionGranted)
			{
				permissionGranted = Activity?.CheckSelfPermission(Android.Manifest.Permission.ReadContacts) == Android.Content.PM.Permission.Granted;
			}

			if (permissionGranted || !checkPermission)
			{
				var contacts = new System.Collections.Generic.List<NordeRo.GlobalBooker.Models.TrackMyTaxiData> { };
				if (_booking?.IsActive == true)
				{
					if (_booking?.TrackingContacts?.Count > 0)
					{
						contacts = _booking.TrackingContacts;
					}
				}

				lock (_trackMyTaxiLock)
				{
					_trackMyTaxiClicked = false;
				}

				FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new TrackingDetailsFragment(contacts, true, permissionGranted, (System.Collections.Generic.List<System.String> selectedContacts, TrackingDetailsFragment fragment) =>
				{
					var myContacts = new System.Collections.Generic.List<string>();

					foreach (var phoneNumber in selectedContacts)
					{
						myContacts.Add(phoneNumber?.Clone() as string);
					}

					if (_booking?.TrackingContacts?.Count > 0)
					{
						foreach (var bookingTrackingContact in _booking?.TrackingContacts)
						{
							// Matches by exact ordinal comparison with each contact's
							// MatchingPhoneNumber.
							var trackMyTaxi = myContacts?.FindAll(t => string.CompareOrdinal(t, bookingTrackingContact?.MatchingPhoneNumber) == 0);
							if (trackMyTaxi?.Count > 0)
							{
								foreach (var item in trackMyTaxi)
								{
									myContacts.Remove(item);
								}
							}
						}
					}

					selectedContacts?.Clear();
					selectedContacts = null;

					FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment);

					if (myContacts?.Count > 0)
					{
						Activity?.RunOnUiThread(() =>
						{
							_progressBar.Visibility = ViewStates.Visible;
						});

						// The adapter refresh in the callback re-reads ParentTrackerDescription
						// and the other rows.
						GlobalBookerModel.Instance.AddTrackMyTaxiNumbersForBooking(myContacts, _booking, (message) =>
						{
							Activity?.RunOnUiThread(() =>
							{
								_progressBar.Visibility = ViewStates.Gone;
							});

							_bookingDetailsListAdapter.NotifyDataSetChanged();
						});
					}
				}));
			}
			else
			{
				lock (_trackMyTaxiLock)
				{
					_trackMyTaxiClicked = true;
				}
				Task.Factory.StartNew(RequestContactsPermission);
			}
		}

		/// <summary>
		/// Runs on a task started by ShowSplitPayments or ShowTrackMyTaxi. When Android says a
		/// rationale should be shown, an indefinite snackbar with an OK action asks first;
		/// otherwise the request goes out at once. Both paths use RcLastContactPermissionCheck.
		/// </summary>
		private void RequestContactsPermission()
		{
			if (Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Android.Manifest.Permission.ReadContacts))
			{
				Activity?.RunOnUiThread(() =>
				{
					// The rationale snackbar stays until tapped, then asks through the fragment.
					// The result then arrives at OnRequestPermissionsResult below.
					Snackbar.Make(_rootLayout, Resource.String.enable_contact_permission, Snackbar.LengthIndefinite).SetAction(Resource.String.ok, delegate (View a)
				   {
					   RequestPermissions(new[] { Android.Manifest.Permission.ReadContacts }, RcLastContactPermissionCheck);
				   }).Show();
				});
			}
			else
			{
				RequestPermissions(new[] { Android.Manifest.Permission.ReadContacts }, RcLastContactPermissionCheck);
			}
		}

		/// <summary>
		/// Counts the permission as granted only for exactly one granted result. It then reopens
		/// the screen that asked, with checkPermission false so the screen opens whatever the
		/// answer was. Other request codes go only to the base class.
		/// </summary>
		public override void OnRequestPermissionsResult(Int32 requestCode, System.String[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == RcLastContactPermissionCheck)
			{
				var permissionGranted = false;

				if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted && requestCode == RcLastContactPermissionCheck)
				{
					permissionGranted = true;
				}

				var splitPaymentClicked = false;
				lock (_splitPaymentLock)
				{
					splitPaymentClicked = _splitPaymentClicked;
				}

				// The split-payment flag is checked first, so it wins when both flags are set.
				if (splitPaymentClicked)
				{
					ShowSplitPayments(permissionGranted, false);
				}
				else
				{
					var trackMyTaxiClicked = false;
					lock (_trackMyTaxiLock)
					{
						trackMyTaxiClicked = _trackMyTaxiClicked;
					}

					if (trackMyTaxiClicked)
					{
						ShowTrackMyTaxi(permissionGranted, false);
					}
				}
			}

			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		/// <summary>
		/// Does nothing until the constructor's directions callback has built _bookingRoute. On the
		/// UI thread it sets a 45-pixel bottom padding, adds the polyline and refits the camera to
		/// the route. Each call adds a new polyline, and _route keeps only the latest one.
		/// </summary>
		private void ShowRoute()
		{
			if (_bookingRoute != null)
			{
				Activity?.RunOnUiThread(() =>
				{
					if (_map == null)
						return;
					// ShowHideDetails sets this padding back to zero when the panel is expanded
					// again.
					_map.SetPadding(0, 0, 0, 45);

					_route = _map?.AddPolyline(_bookingRoute);
					ReZoom();
				});
			}
		}

		/// <summary>
		/// Fits the camera to every route point after 500 ms. It reads _bookingRoute without a null
		/// check; in this class it is called only from ShowRoute, after that check.
		/// </summary>
		public async void ReZoom()
		{
			var locations = _bookingRoute.Points.ToList();

			await Task.Delay(500);
			Utils.Utils.Instance.ZoomMap(_map, locations);
		}

		/// <summary>
		/// Collects the positions of the existing markers, waits 500 ms, then fits the camera to
		/// them. It is called from UpdateUI on the UI thread, where the RunOnUiThread marker
		/// additions have already run, so new markers are included.
		/// </summary>
		public async void AcceptedPickedUpZoom()
		{
			var locations = new System.Collections.Generic.List<Android.Gms.Maps.Model.LatLng>();

			if (_pickupMarker != null)
			{
				locations.Add(_pickupMarker?.Position);
			}

			if (_destinationMarker != null)
			{
				locations.Add(_destinationMarker.Position);
			}

			if (_vehicleMarker != null)
			{
				locations.Add(_vehicleMarker.Position);
			}

			await Task.Delay(500);
			Utils.Utils.Instance.ZoomMap(_map, locations);
		}
		#endregion

		/// <summary>
		/// Passed to the adapter as the source of the row descriptions.
		/// </summary>
		public NordeRo.GlobalBooker.Interfaces.IBookingDetails CallingFragment()
		{
			return this;
		}

		/// <summary>
		/// When there are current bookings and the activity is not BookingsActivity, asks whether
		/// to book another taxi, naming the first current booking's pickup. Confirming ends the
		/// fragment; the other choice keeps it open. Outside HomeActivity it also marks that dialog
		/// as shown on the model. In every other case the fragment ends at once.
		/// </summary>
		public void OnBackButtonClick()
		{
			if (GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.Count > 0)
			{
				// Compares exact runtime types, so subclasses of these activities do not match.
				if ((Activity as AppCompatActivity)?.GetType() != typeof(BookingsActivity))
				{
					if ((Activity as AppCompatActivity)?.GetType() != typeof(HomeActivity))
					{
						GlobalBookerModel.Instance.BookAnotherRideDialogIsAlreadyShown = true;
					}

					var title = Resources.GetString(Resource.String.book_another_taxi);
					var message = string.Format("{0} {1}", Resources.GetString(Resource.String.you_currently_have_booking), GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.FirstOrDefault()?.Pickup?.Address?.FullTextAddress);

					var bookAnotherTaxiDialog = new NordeRo.GlobalBooker.Fragments.DialogFragments.BookAnotherTaxiDialogFragment(title, message, Resources.GetString(Resource.String.book_another_taxi), Resources.GetString(Resource.String.return_to_active), () =>
					{
						OnDone();
					}, () =>
					{
					});
					// Not cancelable, so the user has to pick one of the two buttons.
					bookAnotherTaxiDialog.Cancelable = false;
					bookAnotherTaxiDialog.Show(FragmentManager, "Book Another Ride Dialog");

					return;
				}
			}

			OnDone();
		}

		/// <summary>
		/// Runs _onDone with false the first time any ending path arrives; later calls return under
		/// the lock.
		/// </summary>
		private void OnDone()
		{
			lock (_onDoneLock)
			{
				if (_onDoneProcessed)
				{
					return;
				}
				_onDoneProcessed = true;
			}

			_onDone?.Invoke(this, false);
		}

		#region IBookingDetails Implementation
		/// <summary>
		/// True for finished bookings and for Accepted or PickedUp ones.
		/// </summary>
		public System.Boolean HideDetailsViewVisible
		{
			get
			{
				return (_booking.IsActive == false) || (_booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Accepted || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.PickedUp);
			}
		}

		/// <summary>
		/// Always an empty string.
		/// </summary>
		public Android.Text.SpannableString EtaDescription
		{
			get
			{
				return new Android.Text.SpannableString("");
			}
		}

		public string PickupTimeDescription
		{
			get
			{
				return _booking?.BookingDetailTimeDescription.ToUpper();
			}
		}

		public System.String BookingNumberDescription
		{
			get
			{
				return "#" + _booking?.Identifier?.UserBookingReference;
			}
		}

		/// <summary>
		/// Filled only for completed bookings: the amount authorised by the current customer's
		/// invitation, with the currency symbol and two decimals in the current culture. For
		/// example, symbol $ and 1234.5 give $1,234.50 under en-US. The result is empty otherwise,
		/// including when the amount is zero.
		/// </summary>
		public System.String BookingSplitPaymentDescription
		{
			get
			{
				var description = string.Empty;

				if (_booking?.BookingStatus?.SplitPayments?.Count > 0 || _booking?.SplitPaymentsList?.Count > 0)
				{
					if (_booking.DisplayStatus == NordeRo.GlobalBooker.Models.DispatchStatus.Completed)
					{
						// Matches the invitation to the current customer's ID, in the live-status
						// list when it has any entries.
						var splitPayment = _booking?.BookingStatus?.SplitPayments?.Count > 0 ? _booking?.BookingStatus?.SplitPayments?.Find(sp => string.CompareOrdinal(sp.UserID, NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.Customer?.CustomerID) == 0) : _booking?.SplitPaymentsList?.Find(sp => string.CompareOrdinal(sp.UserID, NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.Customer?.CustomerID) == 0);
						if (splitPayment != null && splitPayment.AuthorisedAmount > 0)
						{
							description = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1:N02}", _booking?.CurrencySymbol, splitPayment.AuthorisedAmount);
						}
					}
				}

				return description;
			}
		}

		public String ParentTrackerDescription
		{
			get
			{
				if (_booking?.TrackingContacts?.Count > 0)
				{
					return _booking.TrackingContacts.Count.ToString();
				}

				return "0";
			}
		}

		/// <summary>
		/// A non-owner on a split-payment booking sees the split label. Everyone else sees the
		/// fleet's payment method text, followed by " - " and the card name when a card booking has
		/// a named card. A missing description becomes an empty string.
		/// </summary>
		public System.String PaymentDescription
		{
			get
			{
				var paymentMethodString = _fleetServiceSettings?.PaymentMethodDescription((_booking?.PaymentMethod).Value);

				if (System.String.IsNullOrWhiteSpace(paymentMethodString))
				{
					paymentMethodString = string.Empty;
				}

				// Ownership counts when either the booking or its live status says so.
				if (_booking?.BookingOwner != true && _booking?.BookingStatus?.BookingOwner != true)
				{
					if (_booking?.IsSplitPayment == true || _booking?.BookingStatus?.IsSplitPayment == true)
					{
						return Android.App.Application.Context.GetString(Resource.String.split);
					}
				}

				if (_booking?.PaymentMethod != null)
				{
					switch (_booking?.PaymentMethod)
					{
						case NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card:
							{
								if (string.IsNullOrWhiteSpace(_booking.Card?.CardName))
								{
									return paymentMethodString;
								}

								return paymentMethodString + " - " + _booking.Card?.CardName;
							}
						default:
							return paymentMethodString;
					}
				}

				return paymentMethodString;
			}
		}

		public System.String CarTypeDescription
		{
			get
			{
				// A car type identifier of "0" shows the any label instead of a name.
				if (_booking?.CarType?.Identifier == "0")
				{
					return Resources.GetString(Resource.String.any);
				}
				else
				{
					return _booking?.CarType?.Name;
				}
			}
		}

		public System.String TipDescription
		{
			get
			{
				// A zero tip, or no tip at all, shows none.
				if (_booking?.Tip?.Amount > 0)
				{
					return _booking?.Tip?.Name;
				}

				return Resources.GetString(Resource.String.none);
			}
		}

		public System.String RemarksDescription
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(_booking?.Pickup?.Remark?.Name))
				{
					return _booking?.Pickup?.Remark?.Name;
				}

				return Resources.GetString(Resource.String.none);
			}
		}

		/// <summary>
		/// Shows the bid as the currency symbol plus whole units; the int cast drops the fraction,
		/// so 12.99 with $ gives $12. Non-bid prices and zero amounts show none.
		/// </summary>
		public System.String BidDescription
		{
			get
			{
				if (_booking?.Price?.Type != NordeRo.GlobalBooker.Models.BookingPriceType.Bid || !(_booking?.Price?.Amount > 0))
				{
					return Resources.GetString(Resource.String.none);
				}

				return string.Format("{0}{1}", _booking?.CurrencySymbol, (int)(_booking?.Price?.Amount).Value);
			}
		}

		/// <summary>
		/// Works like BidDescription, for quote prices.
		/// </summary>
		public System.String QuoteDescription
		{
			get
			{
				if (_booking?.Price?.Type != NordeRo.GlobalBooker.Models.BookingPriceType.Quote || !(_booking?.Price?.Amount > 0))
				{
					return Resources.GetString(Resource.String.none);
				}

				return string.Format("{0}{1}", _booking?.CurrencySymbol, (int)(_booking?.Price?.Amount).Value);
			}
		}

		public System.String PreferredServiceDescription
		{
			get
			{
				return Resources.GetString(_booking?.IsPreferredService == true ? Resource.String.@using : Resource.String.not_using);
			}
		}

		public System.String PreferredDriverDescription
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_booking?.PreferredDriverNumber) ? _booking?.PreferredDriverNumber : string.Empty;
			}
		}

		public System.String PromoCodeDescription
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_booking?.PromoCode) ? _booking?.PromoCode : string.Empty;
			}
		}

		/// <summary>
		/// Only for active bookings. A bottom sheet confirms first; the cancel request is then sent
		/// with a cloned identifier while the spinner shows. Success shows a dialog whose dismissal
		/// ends the fragment, once, through _onDoneLock; failure shows a dialog and keeps the
		/// fragment open.
		/// </summary>
		private void CancelBooking()
		{
			if (_booking.IsActive)
			{
				var cancelPopup = new NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments.CancelBookingBottomSheetDialogFragment(() =>
				{
					Activity?.RunOnUiThread(() =>
					{
						_progressBar.Visibility = ViewStates.Visible;
					});

					var model = GlobalBookerModel.Instance;
					model.CancelBooking(_booking?.Identifier?.Clone() as NordeRo.GlobalBooker.Models.BookingIdentifier, (success, errorMessage) =>
					{
						Activity?.RunOnUiThread(() =>
						{
							_progressBar.Visibility = ViewStates.Gone;
						});

						if (success)
						{
							NordeRo.GlobalBooker.Fragments.DialogFragments.LORRIRIAAlertDialogFragment aDialog = new NordeRo.GlobalBooker.Fragments.DialogFragments.LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.cancelled_booking), string.Format(Resources.GetString(Resource.String.booking_num_cancelled), _booking?.Identifier?.UserBookingReference), () =>
							{
								lock (_onDoneLock)
								{
									if (_onDoneProcessed)
									{
										return;
									}
									_onDoneProcessed = true;
								}
								_onDone?.Invoke(this, false);
							});
							aDialog.Show(FragmentManager, "Booking Cancellation Success Dialog");
						}
						else
						{
							NordeRo.GlobalBooker.Fragments.DialogFragments.LORRIRIAAlertDialogFragment aDialog = new NordeRo.GlobalBooker.Fragments.DialogFragments.LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.cancelled_booking), string.Format(Resources.GetString(Resource.String.problem_cancelling_booking), _booking?.Identifier?.UserBookingReference), null);
							aDialog.Show(FragmentManager, "Booking Cancellation Failure Dialog");
						}
					});
				});

				cancelPopup.Show(FragmentManager, "Check For Booking Cancellation Dialog");
			}
		}

		/// <summary>
		/// Gets the service details of the pickup region, from the cache for home bookings or by
		/// request otherwise, then lets ValidateCard choose between accepting and adding a card. A
		/// null details result ends the flow without any message. AddCard calls this method again
		/// after it succeeds.
		/// </summary>
		private void AcceptInvitationPressed()
		{
			var model = GlobalBookerModel.Instance;
			var isHomeBooking = IsHomeBooking();

			if (isHomeBooking)
			{
				_splitBookingServiceDetails = model.HomeServiceDetails;

				ValidateCard(true);
			}
			else
			{
				model.GetServiceDetails(_booking?.Pickup?.Address?.GEOLocation, IsHomeBooking(), (details) =>
				{
					if (details != null)
					{
						_splitBookingServiceDetails = details;
						ValidateCard(false);
					}
				});
			}
		}

		/// <summary>
		/// Acts only when exactly one invitation belongs to the current customer. It sends that
		/// invitation's token with Rejected, then runs the back logic whatever the result.
		/// </summary>
		private void RejectInvitationPressed()
		{
			// Invitations are looked up only in the booking's own list, matched to the current
			// customer's ID.
			var myInvitations = _booking?.SplitPaymentsList?.FindAll(spl => string.CompareOrdinal(spl.UserID, NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.Customer.CustomerID) == 0);

			if (myInvitations?.Count == 1)
			{
				var myInvitation = myInvitations.First();

				Activity?.RunOnUiThread(() =>
				{
					_progressBar.Visibility = ViewStates.Visible;
				});


				GlobalBookerModel.Instance.UpdateBooking(_booking, myInvitation?.Token, NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Rejected, null, (success, message, booking) =>
				{
					Activity?.RunOnUiThread(() =>
					{
						_progressBar.Visibility = ViewStates.Gone;
					});

					OnBackButtonClick();
				});
			}
		}

		/// <summary>
		/// Uses the same single-invitation rule, and sends Accepted with OnStatusUpdate as the
		/// handler. When a booking comes back, the handler is removed from the old object before
		/// _booking is replaced, so the old booking no longer drives this fragment.
		/// </summary>
		private void AcceptInvitation()
		{
			var myInvitations = _booking?.SplitPaymentsList?.FindAll(spl => string.CompareOrdinal(spl.UserID, NordeRo.GlobalBooker.Models.GlobalBookerModel.Instance.Customer.CustomerID) == 0);

			if (myInvitations?.Count == 1)
			{
				var myInvitation = myInvitations.First();

				Activity?.RunOnUiThread(() =>
				{
					_progressBar.Visibility = ViewStates.Visible;
				});


				GlobalBookerModel.Instance.UpdateBooking(_booking, myInvitation?.Token, NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted, OnStatusUpdate, (success, message, booking) =>
				{
					if (booking != null)
					{
						_booking.OnStatusUpdate -= OnStatusUpdate;
						_booking = booking;
					}

					Activity?.RunOnUiThread(() =>
					{
						_progressBar.Visibility = ViewStates.Gone;
					});
				});
			}
		}

		/// <summary>
		/// Chooses between accepting and adding a card. With no cards registered for the region, it
		/// adds a card. If the first card's provider matches an active gateway, it accepts.
		/// Otherwise it collects every card matching an active gateway by provider identifier, or
		/// by global identifier if not already listed. A single match is accepted unless it is
		/// expired; several matches are accepted if any has a valid expiry; expired-only matches
		/// lead to AddCard.
		/// </summary>
		private void ValidateCard(bool isHomeBooking)
		{
			var model = GlobalBookerModel.Instance;
			var validCards = !isHomeBooking ? model.RegisteredCards?.RoamingCards : model.RegisteredCards?.HomeCards;

			if (validCards != null && validCards?.Count > 0)
			{
				var valid = false;
				// A null gateway list counts as empty, which leaves valid false. Only the first
				// registered card is compared in this loop.
				foreach (var paymentGateway in _splitBookingServiceDetails?.PaymentGateways ?? Enumerable.Empty<PaymentGatewaySettings>())
				{
					if (paymentGateway.IsActive)
					{
						if (string.CompareOrdinal(validCards?.FirstOrDefault()?.ProviderIdentifier, paymentGateway.Identifier) == 0)
						{
							valid = true;
							break;
						}
					}
				}

				if (valid)
				{
					AcceptInvitation();
				}
				else
				{
					var paymentGateways = _splitBookingServiceDetails?.PaymentGateways?.Where(pg => pg.IsActive);
					var validCardsList = new System.Collections.Generic.List<NordeRo.GlobalBooker.Models.CreditCardRegistration> { };

					if (paymentGateways != null)
					{
						foreach (var paymentGateway in paymentGateways)
						{
							var validCardsListByIdentifier = validCards.Where(card => string.CompareOrdinal(card.ProviderIdentifier, paymentGateway.Identifier) == 0).ToList();
							if (validCardsListByIdentifier.Any())
							{
								validCardsList.AddRange(validCardsListByIdentifier);
							}

							var validCardsListByGlobalIdentifier = validCards.Where(card => string.CompareOrdinal(card.ProviderGlobalIdentifier, paymentGateway.GlobalIdentifier) == 0).ToList();
							if (validCardsListByGlobalIdentifier.Any())
							{
								// Skips cards whose Identifier is already collected, so a card
								// that matched by provider identifier is not added again through
								// its global identifier.
								var validCardsListByGlobalIdentifierNotInValidCards = validCardsListByGlobalIdentifier?.Where(card => validCardsList.All(validCard => string.CompareOrdinal(card.Identifier, validCard.Identifier) != 0));
								validCardsList.AddRange(validCardsListByGlobalIdentifierNotInValidCards);
							}
						}
					}

					// The result depends on how many cards were collected and on their expiry.
					if (validCardsList.Count == 1)
					{
						var firstValidCard = validCardsList.First();
						if (firstValidCard?.IsValidExpiry == false)
						{
							AddCard();
						}
						else
						{
							AcceptInvitation();
						}
					}
					else if (validCardsList.Count > 1)
					{
						if (validCardsList.FirstOrDefault(vc => vc.IsValidExpiry) != null)
						{
							AcceptInvitation();
						}
						else
						{
							AddCard();
						}
					}
				}
			}
			else
			{
				AddCard();
			}
		}

		/// <summary>
		/// Opens card entry with the home region's default gateway. When it succeeds with a
		/// registration, the screen closes and the accept flow restarts, which checks the cards
		/// again.
		/// </summary>
		private void AddCard()
		{
			var model = GlobalBookerModel.Instance;
			var paymentGateway = model.HomeServiceDetails?.DefaultPaymentGateway;

			FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new AddCardFragment(paymentGateway, true, false, false, (isSuccess, registration, addCardFragment) =>
			{
				FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, addCardFragment);
				if (isSuccess && registration != null)
				{
					AcceptInvitationPressed();
				}
			}, IsValidProfileName));
		}

		/// <summary>
		/// Accepts any name.
		/// </summary>
		public System.Boolean IsValidProfileName(System.String profileName)
		{
			return true;
		}

		/// <summary>
		/// Tests the pickup against the home region, falling back to the model's last known
		/// location when the pickup coordinates are invalid.
		/// </summary>
		private bool IsHomeBooking()
		{
			var model = GlobalBookerModel.Instance;

			var isHomeBooking = model.IsHomeLocation(_booking?.Pickup?.Address?.GEOLocation?.IsValidLocation() == true ? _booking?.Pickup?.Address?.GEOLocation : new NordeRo.GlobalBooker.Models.GEOLocation() { Latitude = model.LastLocation.Latitude, Longitude = model.LastLocation.Longitude });

			return isHomeBooking;
		}

		/// <summary>
		/// Decides whether the share button appears. With both features off it returns false. For
		/// card bookings with either feature on, active bookings qualify while Accepted or
		/// PickedUp, and finished bookings that are not completed qualify when an invitation was
		/// accepted.
		/// </summary>
		private bool CanShowActionButton()
		{
			if (GlobalBookerModel.Instance.AppConfiguration?.SplitPayEnabled == false)
			{
				if (GlobalBookerModel.Instance.AppConfiguration?.TrackMyTaxiEnabled == false)
				{
					return false;
				}
			}

			if (_booking?.PaymentMethod != NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card)
			{
				return GlobalBookerModel.Instance.AppConfiguration?.TrackMyTaxiEnabled == true && _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Accepted || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.PickedUp;
			}

			// Reached only for card bookings.
			if ((GlobalBookerModel.Instance.AppConfiguration?.TrackMyTaxiEnabled == true) || (GlobalBookerModel.Instance.AppConfiguration?.SplitPayEnabled == true))
			{
				if (_booking.IsActive)
				{
					return _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.Accepted || _booking.Status == NordeRo.GlobalBooker.Models.DispatchStatus.PickedUp;
				}
				else
				{
					if (_booking.Status != NordeRo.GlobalBooker.Models.DispatchStatus.Completed)
					{
						var splitPayments = _booking?.BookingStatus?.SplitPayments?.Count > 0 ? _booking?.BookingStatus?.SplitPayments?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList() : _booking?.SplitPaymentsList?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList();
						if (splitPayments?.Count > 0)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// ActionDial opens the dialer with the number filled in and needs no call permission. Any
		/// failure to start it, such as no app handling the intent, is ignored.
		/// </summary>
		private void CallDriver()
		{
			if (string.IsNullOrWhiteSpace(_booking?.Driver?.DriverContactNumber))
			{
				return;
			}

			try
			{
				// The "tel:" scheme passes the raw contact number to the dialer.
				var tel = Android.Net.Uri.Parse("tel:" + _booking?.Driver?.DriverContactNumber);
				var intent = new Android.Content.Intent(Android.Content.Intent.ActionDial, tel);

				StartActivity(intent);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Opens a messaging app addressed to the driver, with an empty body. Failures are ignored,
		/// as in CallDriver.
		/// </summary>
		private void MessageDriver()
		{
			if (string.IsNullOrWhiteSpace(_booking?.Driver?.DriverContactNumber))
			{
				return;
			}

			try
			{
				var sms = Android.Net.Uri.Parse("smsto:" + _booking?.Driver?.DriverContactNumber);
				var intent = new Android.Content.Intent(Android.Content.Intent.ActionSendto, sms);
				intent.PutExtra("sms_body", "");

				StartActivity(intent);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Offers split payment for card bookings with that feature on, and tracking for active
		/// bookings with that feature on. It shows one dialog with both options, or with only the
		/// available one and null for the other; when neither applies, nothing happens.
		/// </summary>
		private void ShareButtonClicked()
		{
			var splitPaymentActive = (GlobalBookerModel.Instance.AppConfiguration?.SplitPayEnabled == true) && _booking.PaymentMethod == NordeRo.GlobalBooker.Models.BookingPaymentMethod.Card;

			if (splitPaymentActive)
			{
				if (_booking?.IsActive == false)
				{
					// Finished bookings keep the split option only when they have accepted
					// invitations.
					var splitPayments = _booking?.BookingStatus?.SplitPayments?.Count > 0 ? _booking?.BookingStatus?.SplitPayments?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList() : _booking?.SplitPaymentsList?.Where(sp => sp.RequestStatus == NordeRo.GlobalBooker.Models.SplitPaymentRequestStatusType.Accepted).ToList();
					if (splitPayments?.Count <= 0)
					{
						splitPaymentActive = false;
					}
				}
			}

			// Tracking needs an active booking, whatever the payment method.
			var trackMyTaxi = GlobalBookerModel.Instance.AppConfiguration?.TrackMyTaxiEnabled == true && _booking?.IsActive == true;

			if (splitPaymentActive && trackMyTaxi)
			{
				var trackMyTaxiFareSplitPopup = new NordeRo.GlobalBooker.Fragments.DialogFragments.SplitFareTrackMyTaxiDialogFragment(() =>
				{
					ShowSplitPayments(false, true);
				}, () =>
				{
					ShowTrackMyTaxi(false, true);
				});

				trackMyTaxiFareSplitPopup.Show(FragmentManager, "Split payment Track my Taxi Dialog");
			}
			else if (splitPaymentActive && !trackMyTaxi)
			{
				var trackMyTaxiFareSplitPopup = new NordeRo.GlobalBooker.Fragments.DialogFragments.SplitFareTrackMyTaxiDialogFragment(() =>
				{
					ShowSplitPayments(false, true);
				}, null);

				trackMyTaxiFareSplitPopup.Show(FragmentManager, "Split payment Dialog");
			}
			else if (!splitPaymentActive && trackMyTaxi)
			{
				var trackMyTaxiFareSplitPopup = new NordeRo.GlobalBooker.Fragments.DialogFragments.SplitFareTrackMyTaxiDialogFragment(null, () =>
				{
					ShowTrackMyTaxi(false, true);
				});

				trackMyTaxiFareSplitPopup.Show(FragmentManager, "Track my Taxi Dialog");
			}
		}
		#endregion
	}
}
