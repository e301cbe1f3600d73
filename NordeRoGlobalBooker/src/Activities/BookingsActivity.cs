/*
 * Shows the bookings list: a portrait activity whose frameContainer is filled with a
 * BookingsFragment by the shared FragmentsManager on creation. A finish request raised through the
 * manager's OnCallFinish event closes it only when that request names this instance. The back
 * button defers to a fragment implementing IBackButton. If there is none, the last back-stack
 * entry either finishes the activity or hands over to LoggedOutActivity. OnDestroy removes both
 * handlers and clears this activity's back stack.
 */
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
    public partial class BookingsActivity: AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BookingsActivity);

            FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new BookingsFragment());

            // The handler stays on the singleton until OnDestroy removes it; without that removal
            // the destroyed activity would stay reachable and still be compared on each raise.
            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // Every subscribed activity receives each raise, so this reference comparison picks
            // out the one to close.
            if (activity == this)
            {
                Finish();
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
            var itemId = item.ItemId;

            if (itemId == Android.Resource.Id.Home)
            {
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            
            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            FragmentsManager.Instance.ClearBackStack(this);
            
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            // Fragments with their own back handling consume the press; pending transactions are
            // executed so their changes apply immediately.
            if (fragment is IBackButton backButton)
            {
                backButton.OnBackButtonClick();
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // Last fragment on the stack: finish if ActivityCount is above 1, else open
            // LoggedOutActivity first.
            if (FragmentsManager.Instance.BackStackCount(this) == 1) 
            {
                if (FragmentsManager.Instance.ActivityCount > 1)
                {
                    Finish();
                }
                else
                {
                    StartActivity(new Android.Content.Intent(this, typeof(LoggedOutActivity)));
                    Finish();
                }
            }

            base.OnBackPressed();
        }
    }
}
