/*
 * Fills a trip summary screen from the booking handed to the constructor and wires up its rating
 * controls. Star changes gate the Submit button and the feedback panel. Option taps record one
 * pick in _feedbackOption, which the Submit handler reads. Submit sends the rating through
 * GlobalBookerModel.RateTrip and shows the outcome in a dialog on the UI thread. The toolbar
 * arrow, Back, Done and the success dialog each lead to the same done callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// A finished trip: its reference and time, route, driver, fare and status, and, when the trip
    /// can still be rated, the driver rating. Once stars are given, the configured feedback options
    /// (up to six) appear, one of which may be picked; Submit sends the stars, the option and the
    /// comments. Done, Back and a successful rating all end in the done callback.
    /// </summary>
    public class TripSummaryFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// The loop below runs over these six buttons, so any configured options past the sixth are
        /// never shown.
        /// </summary>
        private static readonly int[] FeedbackButtonIds =
        {
            Resource.Id.btnFeedbackOption1, Resource.Id.btnFeedbackOption2, Resource.Id.btnFeedbackOption3,
            Resource.Id.btnFeedbackOption4, Resource.Id.btnFeedbackOption5, Resource.Id.btnFeedbackOption6
        };

        private readonly Booking _booking;
        private readonly Action<TripSummaryFragment> _onDoneAction;
        /// <summary>
        /// Holds the picked feedback option, or null when none is picked. Option taps set it and
        /// the Submit handler reads it.
        /// </summary>
        private NameIdentifierPair _feedbackOption;

        public TripSummaryFragment(Booking booking, Action<TripSummaryFragment> onDoneAction)
        {
            _booking = booking;
            _onDoneAction = onDoneAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.TripSummaryFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            // Uses the booking's own fare first and falls back to the fare on its latest status.
            var fare = _booking.BookingFare ?? _booking.BookingStatus?.BookingFare;
            view.FindViewById<TextView>(Resource.Id.txtBookingTitle).Text = _booking.HistoryTitle;
            view.FindViewById<TextView>(Resource.Id.lblAddressLine1).Text = _booking.Pickup?.Address?.HistoryAddress;
            view.FindViewById<TextView>(Resource.Id.lblAddressLine2).Text = _booking.Destination?.Address?.HistoryAddress;
            view.FindViewById<TextView>(Resource.Id.lblDriverName).Text = (_booking.Driver ?? _booking.BookingStatus?.Driver)?.DriverName;
            // For example, a symbol of "£" and a total of 12.5 show as "£12.50" under an English
            // culture. With no fare the text is set to null.
            view.FindViewById<TextView>(Resource.Id.txtFare).Text = fare == null ? null : string.Format(CultureInfo.CurrentCulture, "{0}{1:N2}", _booking.CurrencySymbol, fare.Total);
            view.FindViewById<TextView>(Resource.Id.txtStatus).Text = _booking.DisplayStatusText;

            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            var ratingBar = view.FindViewById<RatingBar>(Resource.Id.ratingbar);
            var txtComments = view.FindViewById<EditText>(Resource.Id.txtRating);
            var btnSubmit = view.FindViewById<Button>(Resource.Id.btnSubmit);
            var llRatingFeedback = view.FindViewById<LinearLayout>(Resource.Id.llRatingFeedback);
            var feedbackButtons = FeedbackButtonIds.Select(id => view.FindViewById<Button>(id)).ToList();

            // The rating section stays hidden once a rating has been submitted, even when the trip
            // allows rating.
            var canRate = _booking.CanRateTrip && !_booking.DriverRatingSubmitted;
            view.FindViewById<LinearLayout>(Resource.Id.llRatingbar).Visibility = canRate ? ViewStates.Visible : ViewStates.Gone;
            llRatingFeedback.Visibility = ViewStates.Gone;
            // Submit stays off until at least one star is given, as set by the RatingBarChange
            // handler below.
            btnSubmit.Enabled = false;

            var options = GlobalBookerModel.Instance.AppConfiguration?.DriverRatingFeedbackOptions ?? new List<NameIdentifierPair>();
            for (var i = 0; i < feedbackButtons.Count; i++)
            {
                // With four options, buttons five and six get no option and are hidden.
                var option = i < options.Count ? options[i] : null;
                feedbackButtons[i].Text = option?.Name;
                feedbackButtons[i].Visibility = option != null ? ViewStates.Visible : ViewStates.Gone;
                // A second tap on the picked option clears it.
                feedbackButtons[i].Click += (sender, args) =>
                {
                    // The option is declared inside the loop, so each handler captures its own
                    // option. The comparison is by reference.
                    _feedbackOption = _feedbackOption == option ? null : option;
                    // The highlight is matched by name, so every button whose text equals the
                    // picked option's name is selected.
                    feedbackButtons.ForEach(button => button.Selected = button.Text == _feedbackOption?.Name);
                };
            }

            ratingBar.RatingBarChange += (sender, args) =>
            {
                btnSubmit.Enabled = args.Rating >= 1;
                // Dropping back to zero stars hides the panel, but an option picked earlier stays
                // picked.
                llRatingFeedback.Visibility = args.Rating >= 1 && options.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            };

            btnSubmit.Click += (sender, args) =>
            {
                // Disabling Submit here blocks a second submission while the request is out.
                btnSubmit.Enabled = false;
                progressBar.Visibility = ViewStates.Visible;
                // No pick, or an identifier that is not a whole number, sends a null option.
                int? ratingIdentifier = int.TryParse(_feedbackOption?.Identifier, out var identifier) ? identifier : (int?)null;
                // The cast drops any fraction, so 3.5 stars are sent as 3.
                GlobalBookerModel.Instance.RateTrip(_booking, (int)ratingBar.Rating, ratingIdentifier, txtComments.Text.Trim(), (success, message) =>
                {
                    // The reply can arrive off the UI thread. If the fragment has lost its
                    // Activity, nothing is shown.
                    Activity?.RunOnUiThread(() =>
                    {
                        progressBar.Visibility = ViewStates.Gone;
                        // Submit comes back on only after a failure, so the customer can try
                        // again.
                        btnSubmit.Enabled = !success;
                        // Only the success dialog carries an action, which ends in the done
                        // callback. The failure dialog closes with no action.
                        new LORRIRIAAlertDialogFragment(Resources.GetString(success ? Resource.String.thank_you_for_your_feedback : Resource.String.rate_your_driver),
                                                        message, success ? () => _onDoneAction?.Invoke(this) : (Action)null).Show(FragmentManager, "Trip Rating Dialog");
                    });
                });
            };

            view.FindViewById<Button>(Resource.Id.btnDone).Click += (sender, args) => _onDoneAction?.Invoke(this);

            return view;
        }

        public void OnBackButtonClick()
        {
            _onDoneAction?.Invoke(this);
        }
    }
}
