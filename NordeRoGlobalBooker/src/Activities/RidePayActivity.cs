/*
 * Hosts RidePayFragment in frameContainer and listens for split-payment completion while resumed.
 * It removes that handler and clears its back stack through FragmentsManager in OnDestroy. Unlike
 * the other hosts it does not subscribe to FragmentsManager.OnCallFinish.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Android.Views;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class RidePayActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.RidePayActivity);
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new RidePayFragment());
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home (up) finishes the activity; the base handler is still called afterwards.
                case Android.Resource.Id.Home:
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Removed first so repeated resumes keep one handler; removed in OnDestroy.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
        }

        protected override void OnDestroy()
        {
            // Removes the handler so the GlobalBookerModel singleton keeps no reference to this
            // activity after it is destroyed.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;

            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            if (currentFragment is NordeRo.GlobalBooker.Interfaces.IBackButton)
            {
                ((NordeRo.GlobalBooker.Interfaces.IBackButton)currentFragment).OnBackButtonClick();
                // Flushes the transaction the fragment may have queued, so the container is
                // current before the press counts as handled.
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // At one remaining entry the activity finishes, launching LoggedOutActivity first when
            // FragmentsManager counts no other activity; base.OnBackPressed runs afterwards either
            // way.
            if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                if(NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ActivityCount > 1)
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
