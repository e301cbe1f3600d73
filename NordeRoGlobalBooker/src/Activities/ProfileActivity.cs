/*
 * Hosts ProfileFragment in frameContainer. It subscribes to split-payment completion while resumed
 * and finishes when FragmentsManager raises OnCallFinish naming it. OnDestroy removes both
 * subscriptions and clears its back stack. A back press goes first to an IBackButton fragment; at
 * the last back-stack entry the activity finishes, starting LoggedOutActivity first when it is the
 * only activity left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Models;
using Android.Content.PM;
using Android.Runtime;
using NordeRo.GlobalBooker.Managers;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class ProfileActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ProfileActivity);

            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new ProfileFragment());

            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        /// <summary>
        /// activity is typed as object, so == compares references, and only this exact instance
        /// finishes.
        /// </summary>
        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            if (activity == this)
            {
                this.Finish();
            }
        }

         protected override void OnResume()
        {
            base.OnResume();

            // Removed first so repeated resumes keep one handler; removed in OnDestroy.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home (up) finishes the activity instead of navigating within it.
                case Android.Resource.Id.Home:
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        protected override void OnDestroy()
        {
            // Removes both handlers so the singletons hold no reference to this destroyed
            // activity, then clears its back stack.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;

            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();
        }
        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            if (currentFragment is NordeRo.GlobalBooker.Interfaces.IBackButton)
            {
                ((NordeRo.GlobalBooker.Interfaces.IBackButton)currentFragment).OnBackButtonClick();
                // Runs any transaction the fragment queued right away, before the press is treated
                // as consumed.
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // With one entry left the activity finishes, and with no other activity counted,
            // LoggedOutActivity is opened first; the base back handling runs afterwards in every
            // non-IBackButton case.
            if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ActivityCount > 1)
                    this.Finish();
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    this.Finish();
                }
            }

            base.OnBackPressed();
        }
    }
}
