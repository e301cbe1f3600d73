/*
 * Shows the settings screen and ties it to the shared FragmentsManager and GlobalBookerModel
 * instances. OnCreate loads SettingsFragment into frameContainer and listens for the manager's
 * finish request. OnResume attaches the split-payment completion handler. OnDestroy removes both
 * subscriptions and clears the activity's back stack, so the shared events stop reaching it. Back
 * is offered first to an IBackButton fragment; otherwise a back stack of exactly one entry,
 * together with the tracked activity count, decides whether the signed-out screen must be opened
 * before this one closes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Android.Content.PM;
using Android.Runtime;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class SettingsActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Settings screen hosting SettingsFragment.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SettingsActivity);

            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new SettingsFragment());

            // OnCallFinish fires for every activity; the check keeps other screens open.
            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // Compared by reference with this, so only this exact instance reacts.
            if (activity == this)
            {
                this.Finish();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Added on every resume without duplicates and removed in OnDestroy.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // The toolbar home button finishes at once without consulting the current
                    // fragment's back handling.
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        protected override void OnDestroy()
        {
            // Detached first in teardown; removing an unattached handler is a no-op, so this holds
            // even if OnResume never ran.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;

            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();
        }
        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            // An IBackButton fragment consumes the press and its transactions run straight away.
            if (currentFragment is NordeRo.GlobalBooker.Interfaces.IBackButton)
            {
                ((NordeRo.GlobalBooker.Interfaces.IBackButton)currentFragment).OnBackButtonClick();
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // When the last fragment is left and no other activity is tracked, the signed-out
            // screen is started first so the app keeps a screen.
            if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                // Example: an ActivityCount of 2 means an earlier tracked activity stays, so this
                // one only finishes; at 1, LoggedOutActivity is started first.
                if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ActivityCount > 1)
                    this.Finish();
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    this.Finish();
                }
            }

            // Still called after Finish in the branch above, and the only step taken when the back
            // stack count is not 1.
            base.OnBackPressed();
        }
    }
}
