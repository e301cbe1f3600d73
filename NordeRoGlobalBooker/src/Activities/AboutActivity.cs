/*
 * Shows the about screen in a portrait activity by loading AboutFragment into frameContainer
 * through the shared FragmentsManager. The OnCallFinish event on that singleton lets other code
 * close this activity. Back presses go first to the current fragment if it implements IBackButton.
 * If not, the manager's back-stack count decides whether the activity just finishes or opens
 * LoggedOutActivity first. OnDestroy removes both handlers and clears this activity's back stack.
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
    public partial class AboutActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AboutActivity);

            FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new AboutFragment());

            // The event is on a singleton, so every subscribed activity receives each raise;
            // OnDestroy must remove this delegate or the singleton keeps holding the destroyed
            // activity.
            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // Only the activity passed in the event finishes; other live subscribers ignore the
            // raise.
            if (activity == this)
            {
                Finish();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // Subscribed on resume and removed on destroy; any earlier subscription is removed
            // first so only one handler is attached.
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

            // The fragment handles back itself, and ExecutePendingTransactions applies any
            // transaction it queued before the method returns without default back handling.
            if (fragment is IBackButton backButton)
            {
                backButton.OnBackButtonClick();
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // With one back-stack entry left, the activity finishes; when ActivityCount is not
            // above 1, LoggedOutActivity is started so it takes this activity's place.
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
