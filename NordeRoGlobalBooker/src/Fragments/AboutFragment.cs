/*
 * Builds an about screen as a support fragment. OnCreateView inflates the layout, makes the
 * toolbar the activity's support action bar with a drawn menu icon as its up indicator, and wires
 * each row. The terms and privacy rows open addresses from the shared app configuration through a
 * view intent. The disclaimer row shows a dialog, and the rating row, visible only to logged-in
 * users, pushes a rating fragment into the activity's frame container. The version line comes from
 * the package manager, and back handling removes this fragment through the shared fragments
 * manager.
 */
using System;
using System.Text;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;

using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Android.Net;
using Android.Content;

using Fragment = Android.Support.V4.App.Fragment;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The host activity must be an AppCompatActivity: the casts in OnCreateView and
    /// OnBackButtonClick use as, so any other activity gives null and the action bar calls throw a
    /// NullReferenceException.
    /// </summary>
    public class AboutFragment : Fragment, IBackButton
    {
        TextView _tvTermsNConditions;
        TextView _tvPrivacyPolicy;
        TextView _tvDisclaimer;
        RelativeLayout _rlRateApp;
        TextView _tvRateApp;
        TextView _tvVersion;
        ProgressBar _progressBar;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With a null root, layout parameters on the layout's top element are not resolved
            // against the container; the fragment manager attaches the returned view itself.
            View view = inflater.Inflate(Resource.Layout.AboutFragment, null);
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                // ContextCompat.GetColor returns a packed ARGB int, which the Color struct wraps
                // so SetBackgroundColor can use it.
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            // Draws the home menu icon as a 75 by 75 bitmap, tinted with the menuIconColor string
            // resource. That resource must be a form Color.ParseColor accepts, such as a hex
            // colour; anything else throws here and the view is never returned.
            Bitmap myIcon = AppStyle.ImageOfHomeMenuIcon(new RectF(0f, 0f, 75f, 75f), Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
            // The drawn bitmap takes the place of the default back arrow on the up button.
            actionBar.SetHomeAsUpIndicator(new Android.Graphics.Drawables.BitmapDrawable(Resources, myIcon));

            _tvTermsNConditions = view.FindViewById<TextView>(Resource.Id.tvTermsNConditions);
            _tvTermsNConditions.Click += (object sender, EventArgs args) =>
            {
                try
                {
                    // The address comes from app configuration; a missing configuration or address
                    // makes Parse or the launch throw, and the handler logs it and does nothing more.
                    Android.Net.Uri uri = Android.Net.Uri.Parse(GlobalBookerModel.Instance.AppConfiguration?.TermsAndConditionsUrl);
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(uri);
                    // Opens the page in whatever app handles a view intent; with no such app the
                    // launch throws and is logged.
                    Activity.StartActivity(intent);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

            };

            _tvPrivacyPolicy = view.FindViewById<TextView>(Resource.Id.tvPrivacyPolicy);
            _tvPrivacyPolicy.Click += (object sender, EventArgs args) =>
            {
                try
                {
                    // Same flow as the terms row, but with the privacy address; a missing
                    // configuration or address ends in the catch below.
                    Android.Net.Uri uri = Android.Net.Uri.Parse(GlobalBookerModel.Instance.AppConfiguration?.PrivacyPolicyUrl);
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(uri);
                    Activity.StartActivity(intent);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            };

            _tvDisclaimer = view.FindViewById<TextView>(Resource.Id.tvDisclaimer);
            _tvDisclaimer.Click += (object sender, EventArgs args) =>
            {
                // Each tap creates a new dialog instance, shown under the tag "disclaimer" in this
                // fragment's manager.
                DialogFragments.DisclaimerDialogFragment disclaimer = new DialogFragments.DisclaimerDialogFragment();
                disclaimer.Show(FragmentManager, "disclaimer");
            };

            _rlRateApp = view.FindViewById<RelativeLayout>(Resource.Id.rlRateApp);
            // Visibility is chosen once, when the view is built, so a later login or logout only
            // shows up after the view is created again.
            if(GlobalBookerModel.Instance.LoginState == LoginState.LoggedIn)
            {
                _rlRateApp.Visibility = ViewStates.Visible;
            }
            else
            {
                _rlRateApp.Visibility = ViewStates.Gone;
            }

            _tvRateApp = view.FindViewById<TextView>(Resource.Id.tvRateApp);
            _tvRateApp.Click += (object sender, EventArgs args) =>
            {
                // Places a RatingFragment in frameContainer through the shared manager. Its
                // completion callback is empty, so nothing on this screen reacts when rating ends.
                Managers.FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity,
                                                               Resource.Id.frameContainer,
                                                               new RatingFragment(()=> {
                                                               }), false, null, false);
            };

            _tvVersion = view.FindViewById<TextView>(Resource.Id.tvVersion);
            // Produces the version label, a space, then VersionName. If the activity, package
            // manager or package info is null, the ?. chain yields null, which concatenates as an
            // empty string, leaving just the label and a trailing space.
            _tvVersion.Text = Resources.GetString(Resource.String.version) + " " + Activity?.PackageManager?.GetPackageInfo(Activity.PackageName, PackageInfoFlags.Activities)?.VersionName;

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            return view;
        }

        public void OnBackButtonClick()
        {
            // Called for back presses routed through IBackButton; removes this fragment from the
            // host activity.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }
    }
}
