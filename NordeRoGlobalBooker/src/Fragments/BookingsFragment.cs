/*
 * Shows the user's bookings in a vertical RecyclerView, split into current, future and past lists.
 * Each list is refilled from the shared GlobalBookerModel booking history and sorted with the
 * newest requested date first. OnCreateView sets up the toolbar, a menu-style home indicator and
 * the adapter, whose tap callback opens either a trip summary or a booking details fragment. While
 * the fragment is resumed it listens to the history's change events and rebinds on the UI thread,
 * and OnPause detaches those handlers again.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Math = Java.Lang.Math;
using Android.Graphics.Drawables;

namespace NordeRo.GlobalBooker.Fragments
{
    public class BookingsFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        #region Class Members

        #region Variables
        private RelativeLayout _rootLayout;
        private RecyclerView _rvBookings;
        private Button _btnNextBookings;

        private BookingsListAdapter _bookingsListAdapter;
        /// <summary>
        /// The three lists are handed to the adapter once in OnCreateView and afterwards are only
        /// cleared and refilled, never replaced, so the adapter always reads these same instances.
        /// </summary>
        private readonly List<Booking> _currentBookings = new List<Booking>();
        private readonly List<Booking> _futureBookings = new List<Booking>();
        private readonly List<Booking> _pastBookings = new List<Booking>();

        #endregion
        #endregion

        #region Class Methods
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //Find views, intialization
            View rootView = inflater.Inflate(Resource.Layout.BookingsFragment, null);
            _rootLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            var toolbar = rootView.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
                toolbar.SetBackgroundColor((new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor))));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            var actionbar = ((AppCompatActivity)Activity).SupportActionBar;
            actionbar.SetDisplayHomeAsUpEnabled(true);
            // Draws a 75 by 75 menu bitmap tinted with the color from the menuIconColor string
            // resource and shows it in the home-as-up slot in place of the usual arrow.
            var menuBmp = AppStyle.ImageOfHomeMenuIcon(new RectF(0, 0, 75, 75), Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
            actionbar.SetHomeAsUpIndicator(new BitmapDrawable(Resources, menuBmp));
            _rvBookings = rootView.FindViewById<RecyclerView>(Resource.Id.rvBookings);
            _btnNextBookings = rootView.FindViewById<Button>(Resource.Id.btnNextBookings);
            _bookingsListAdapter = new BookingsListAdapter(_currentBookings, _futureBookings, _pastBookings, (booking) =>
            {
                // A completed trip that has no submitted driver rating and can be rated opens the
                // trip summary directly. Closing the summary removes it and rebinds with clearAll
                // set.
                if (booking.Status == DispatchStatus.Completed && !booking.DriverRatingSubmitted && booking.CanRateTrip)
                {
                    FragmentsManager.Instance.AddTripSummaryFragment((AppCompatActivity)Activity, Resource.Id.frameContainer,
                                new Fragments.TripSummaryFragment(booking, (tripSumaryFragmentVal) =>
                            {
                                FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, tripSumaryFragmentVal, true, true);
                                BindBookings(true);
                            }));
                }
                else
                {
                    // Every other booking opens the details fragment. Its callback closes it and
                    // rebinds, and when showTripRating is true it then opens a trip summary whose
                    // own close only removes it, without rebinding again.
                    FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new BookingDetailsFragment(booking, false, (bookingDetailsFragment, showTripRating) =>
                                    {
                                        FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, bookingDetailsFragment, true, true);
                                        BindBookings(true);
                                        if (showTripRating)
                                            FragmentsManager.Instance.AddTripSummaryFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new Fragments.TripSummaryFragment(booking, (summaryFragment) =>
                                            {
                                                FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, summaryFragment, true, true);
                                            }));
                                    }));
                }
            });
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvBookings.SetLayoutManager(layoutManager);
            _rvBookings.SetAdapter(_bookingsListAdapter);
            _rvBookings.SetItemAnimator(new DefaultItemAnimator());
            // The divider follows the layout manager's vertical orientation, so a line is drawn
            // between rows.
            var dividerItemDecoration = new DividerItemDecoration(_rvBookings.Context, layoutManager.Orientation);
            _rvBookings.AddItemDecoration(dividerItemDecoration);
            return rootView;
        }

        public override void OnResume()
        {
            // Binds before subscribing so the list is current each time the fragment returns.
            // These subscriptions are paired with the removals in OnPause, so the history events
            // are not handled while the fragment is paused.
            BindBookings();
            GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged += OnBookingHistoryChanged;
            GlobalBookerModel.Instance.BookingHistory.ActiveBookingsChanged += OnActiveBookingsChanged;
            base.OnResume();
        }

        public override void OnPause()
        {
            GlobalBookerModel.Instance.BookingHistory.BookingHistoryChanged -= OnBookingHistoryChanged;
            GlobalBookerModel.Instance.BookingHistory.ActiveBookingsChanged -= OnActiveBookingsChanged;
            base.OnPause();
        }

        private void OnBookingHistoryChanged(object sender, EventArgs e)
        {
            // The history events can arrive off the UI thread, so the rebind is posted there.
            // Activity is null once the fragment is detached, and in that case no rebind happens.
            Activity?.RunOnUiThread(() => BindBookings());
        }

        private void OnActiveBookingsChanged(object sender, EventArgs e)
        {
            // Changes to active bookings rebind with clearAll, which discards the existing row
            // views before refreshing.
            Activity?.RunOnUiThread(() => BindBookings(true));
        }

        public void BindBookings(bool clearAll = false)
        {
            _currentBookings.Clear();
            _futureBookings.Clear();
            _pastBookings.Clear();

            // The null-conditional chain makes this false when the history or the list is null, as
            // well as when it is empty, so that section simply stays empty.
            if (GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.Count > 0)
            {
                _currentBookings.AddRange(GlobalBookerModel.Instance.BookingHistory.CurrentBookings);
                // Comparing b to a gives descending order: a booking requested at 10:00 sorts
                // before one requested at 09:00. If either date is missing the pair counts as
                // equal, so undated bookings get no fixed position.
                _currentBookings.Sort((a, b) =>
                {
                    if (b.RequestedDateUTC.HasValue && a.RequestedDateUTC.HasValue)
                        return DateTime.Compare(b.RequestedDateUTC.Value, a.RequestedDateUTC.Value);
                    return 0;
                });
            }
            if (GlobalBookerModel.Instance.BookingHistory?.FutureBookings?.Count > 0)
            {
                _futureBookings.AddRange(GlobalBookerModel.Instance.BookingHistory.FutureBookings);
                _futureBookings.Sort((a, b) =>
                {
                    if (b.RequestedDateUTC.HasValue && a.RequestedDateUTC.HasValue)
                        return DateTime.Compare(b.RequestedDateUTC.Value, a.RequestedDateUTC.Value);
                    return 0;
                });
            }
            if (GlobalBookerModel.Instance.BookingHistory?.PastBookings?.Count > 0)
            {
                _pastBookings.AddRange(GlobalBookerModel.Instance.BookingHistory.PastBookings);
                _pastBookings.Sort((a, b) =>
                {
                    if (b.RequestedDateUTC.HasValue && a.RequestedDateUTC.HasValue)
                        return DateTime.Compare(b.RequestedDateUTC.Value, a.RequestedDateUTC.Value);
                    return 0;
                });
            }

            Activity?.RunOnUiThread(() =>
            {
                // Removes the current row views from the layout before the data refresh, so rows
                // are laid out again rather than reused as they stand.
                if (clearAll)
                    _rvBookings.RemoveAllViewsInLayout();
                // The adapter is updated and a full data change is announced, because the lists
                // were rebuilt wholesale and no per-item change is tracked.
                _bookingsListAdapter?.UpdateData(false);
                _bookingsListAdapter?.NotifyDataSetChanged();
            });
        }

        public void OnBackButtonClick()
        {
            // Back navigation removes this fragment through FragmentsManager, using the same
            // arguments as the other removals in this class.
            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, this, true, true);
        }

        #endregion
    }
}
