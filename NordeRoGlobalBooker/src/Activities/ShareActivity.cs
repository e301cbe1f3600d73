/*
 * Hosts one ShareFragment in frameContainer through the FragmentsManager singleton, and closes
 * itself when that manager raises OnCallFinish with this activity as the argument. On every resume
 * it re-subscribes to the model's OnSplitPaymentBookingComplete event. OnDestroy drops both
 * subscriptions and clears this activity's back stack in the manager. For a back press, a fragment
 * that implements IBackButton takes it over. Otherwise, with one back stack entry left, the
 * activity closes, and it first opens LoggedOutActivity when it is the only tracked activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class ShareActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ShareActivity);

            // The fragment goes into frameContainer, which OnBackPressed later queries to find the
            // active fragment.
            FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new ShareFragment());

            // The event lives on a singleton, so this handler must be removed in OnDestroy;
            // otherwise the manager keeps a reference to this activity and can call Finish on it
            // after it is gone.
            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        /// <summary>
        /// The manager passes the activity that should close, and the reference check ignores
        /// requests meant for other activities.
        /// </summary>
        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // If a OnCallFinish for a fragment is the same as the activity then close the activity
            if (activity == this)
            {
                Finish();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Respond to the action bar's Up/Home button
                case Android.Resource.Id.Home:
                    // Finish only schedules closing, so the base call below still runs for Home
                    // and its result is returned.
                    Finish();
                    break;
                default:
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Removed first so repeated resumes keep one handler on the singleton; removed in
            // OnDestroy.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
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
            var active = SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);
            // A fragment implementing IBackButton consumes the press. Pending transactions run at
            // once so its fragment change is applied before returning, and the base handler is
            // skipped.
            if(active is IBackButton backButton)
            {
                backButton.OnBackButtonClick();
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }
            else if (FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                // With other activities still tracked, closing this one is enough; otherwise
                // LoggedOutActivity is started before finishing so a screen remains.
                if (FragmentsManager.Instance.ActivityCount > 1)
                {
                    Finish();
                }
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    Finish();
                }
            }
            // Runs for every press that no IBackButton fragment consumed, including right after
            // Finish above.
            base.OnBackPressed();
        }
    }
}
