/*
 * Submit sends the star count truncated to a whole number and the trimmed comments, then shows the
 * service's message in an alert dialog once the answer is back on the UI thread. Only the success
 * dialog carries OnBackButtonClick as its action, so a failure leaves the screen open with Submit
 * enabled again for a retry.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Rates the app: Submit, enabled once at least one star is given, sends the stars and the
    /// comments. After a successful rating, and on Back, the screen removes itself and runs the
    /// done action.
    /// </summary>
    public class RatingFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        private readonly Action _onDoneAction;

        public RatingFragment(Action onDoneAction)
        {
            _onDoneAction = onDoneAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RatingFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            var ratingBar = view.FindViewById<RatingBar>(Resource.Id.ratingbar);
            var txtComments = view.FindViewById<EditText>(Resource.Id.txtRating);
            var btnSubmit = view.FindViewById<Button>(Resource.Id.btnSubmit);
            // Disabled until the rating bar reports at least one star; a rating set back below 1
            // disables it again.
            btnSubmit.Enabled = false;
            ratingBar.RatingBarChange += (sender, args) => btnSubmit.Enabled = args.Rating >= 1;

            btnSubmit.Click += (sender, args) =>
            {
                // Disabled while the request runs so a second tap cannot send the rating twice.
                btnSubmit.Enabled = false;
                progressBar.Visibility = ViewStates.Visible;
                // The cast drops any fraction, so 3.5 stars is sent as 3.
                GlobalBookerModel.Instance.CreateAppRating((int)ratingBar.Rating, txtComments.Text.Trim(), (success, message) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        progressBar.Visibility = ViewStates.Gone;
                        // Stays disabled after success, since the dialog's action then closes the
                        // screen.
                        btnSubmit.Enabled = !success;
                        new LORRIRIAAlertDialogFragment(Resources.GetString(success ? Resource.String.thanks_for_your_feedback : Resource.String.app_rating),
                                                        message, success ? OnBackButtonClick : (Action)null).Show(FragmentManager, "App Rating Dialog");
                    });
                });
            };

            return view;
        }

        public void OnBackButtonClick()
        {
            // The fragment is removed before the done action runs.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
            _onDoneAction?.Invoke();
        }
    }
}
