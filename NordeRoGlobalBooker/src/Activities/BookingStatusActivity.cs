/*
 * Shows the status of one booking, chosen on each resume from the shared GlobalBookerModel. A
 * pending split booking comes first, then a finished booking, then the first current booking in
 * the history. It shows a BookingDetailsFragment or a TripSummaryFragment whose close callbacks
 * end the activity through DoFinish. A lock-guarded flag records that the activity has already
 * finished itself. After that, the FragmentsManager OnCallFinish handler does nothing, so it
 * neither logs nor calls Finish again. OnDestroy removes both event handlers and clears this
 * activity's fragment back stack.
 */
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class BookingStatusActivity: AppCompatActivity
    {
        /// <summary>
        /// Set by DoFinish and by the finishing branches of OnBackPressed, and read by
        /// InstanceOnOnCallFinish; it is never reset, so once true the external finish request is
        /// ignored for the rest of this instance.
        /// </summary>
        private bool _finishedCalled;
        /// <summary>
        /// The flag is only read or written while holding this lock.
        /// </summary>
        private readonly object _finishLock = new object();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BookingStatusActivity);

            FragmentsManager.Instance.OnCallFinish += InstanceOnOnCallFinish;
        }

        /// <summary>
        /// Reacts only when the raised activity is this one; the flag check runs under the lock,
        /// but the log entry and Finish run after the lock is released.
        /// </summary>
        private void InstanceOnOnCallFinish(object sender, AppCompatActivity activity)
        {
            if (activity == this)
            {
                lock (_finishLock)
                {
                    if(_finishedCalled)
                        return;
                }
                
                LoggingManager.Log(new System.Collections.Generic.Dictionary<string, string> { { "BookingStatusActivity", "Finish1" } });
                Finish();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Removing before adding keeps one handler attached however often the activity
            // resumes; OnDestroy removes it.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;

            // The checks run in order, so a split booking hides a finished booking or current
            // bookings; e.g. with FinishedBooking set and two current bookings, only the trip
            // summary is shown.
            if (GlobalBookerModel.Instance.SplitBooking != null)
            {
                var bookingToDisplay = GlobalBookerModel.Instance.SplitBooking?.Clone() as Booking;

                // The model's split booking is cleared once taken, so a later resume falls through
                // to the other cases instead of showing it again.
                GlobalBookerModel.Instance.SplitBooking = null;

                FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new BookingDetailsFragment(bookingToDisplay, true, (fragment, showDriverRating) =>
                {
                    // The details fragment's callback decides the exit: with a driver rating
                    // requested, the trip summary is stacked on top and the activity finishes when
                    // that closes; otherwise it finishes at once.
                    if (showDriverRating)
                    {
                        FragmentsManager.Instance.AddTripSummaryFragment(this, Resource.Id.frameContainer, new TripSummaryFragment(bookingToDisplay, (summaryFragment) =>
                        {
                            DoFinish();
                        }));
                    } 
                    else
                    {
                        DoFinish();
                    }
                }));
            }
            else if (GlobalBookerModel.Instance.FinishedBooking != null)
            {
                FragmentsManager.Instance.AddTripSummaryFragment(this, Resource.Id.frameContainer, new TripSummaryFragment(GlobalBookerModel.Instance.FinishedBooking, (summaryFragment) =>
                {
                    // FinishedBooking is cleared only when the summary closes, so resuming before
                    // then adds the summary again.
                    GlobalBookerModel.Instance.FinishedBooking = null;
                    DoFinish();
                }));
            }
            else if (GlobalBookerModel.Instance.BookingHistory
                ?.CurrentBookings?.Count > 0)
            {
                // The count check above guarantees at least one element, so ElementAt(0) has a
                // first current booking to return.
                var bookingToDisplay = GlobalBookerModel.Instance.BookingHistory?.CurrentBookings?.ElementAt(0);

                FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new BookingDetailsFragment(bookingToDisplay, true, (fragment, showDriverRating) =>
                {
                    if (showDriverRating)
                    {
                        FragmentsManager.Instance.AddTripSummaryFragment(this, Resource.Id.frameContainer, new TripSummaryFragment(bookingToDisplay, (summaryFragment) =>
                        {
                            DoFinish();
                        }));
                    }
                    else
                    {
                        DoFinish();
                    }
                }));
            }
        }

        /// <summary>
        /// Every path this activity takes to finish itself goes through here or sets the same flag,
        /// so a later OnCallFinish raise is ignored.
        /// </summary>
        private void DoFinish()
        {
            lock (_finishLock)
            {
                _finishedCalled = true;
            }
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == Android.Resource.Id.Home)
            {
                DoFinish();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            
            FragmentsManager.Instance.OnCallFinish -= InstanceOnOnCallFinish;
            FragmentsManager.Instance.ClearBackStack(this);

            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            // A fragment that implements IBackButton takes the press itself; its queued
            // transactions run at once and default back handling is skipped.
            if (fragment is IBackButton backButton)
            {
                backButton.OnBackButtonClick();
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // When one entry is left, the flag is set before Finish; with ActivityCount not above
            // 1, LoggedOutActivity is started first.
            if (FragmentsManager.Instance.BackStackCount(this) == 1) 
            {
                if (FragmentsManager.Instance.ActivityCount > 1)
                {
                    lock (_finishLock)
                    {
                        _finishedCalled = true;
                    }
                    Finish();
                }
                else
                {
                    StartActivity(new Android.Content.Intent(this, typeof(LoggedOutActivity)));
                    lock (_finishLock)
                    {
                        _finishedCalled = true;
                    }
                    Finish();
                }
            }

            base.OnBackPressed();
        }
    }
}
