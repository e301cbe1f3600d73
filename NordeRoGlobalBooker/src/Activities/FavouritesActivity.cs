/*
 * Shows the favourites fragment on a portrait screen and ties its lifetime to two shared
 * singletons. OnCreate loads the fragment and subscribes to the fragment manager's finish event.
 * OnResume subscribes to split-payment booking completion, and OnDestroy removes both handlers and
 * clears this activity's back stack. Back presses go first to a fragment implementing IBackButton.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using NordeRo.GlobalBooker.Extensions;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class FavouritesActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.FavouritesActivity);

            FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new FavoritesFragment());

            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // Every subscribed activity receives this shared event, so only a request carrying
            // this instance finishes it.
            if (activity == this)
            {
                Finish();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Removing before adding keeps exactly one subscription across repeated resumes;
            // otherwise each resume would add another handler call.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {            
            // The singletons outlive this activity, so their handlers must be removed or they
            // would keep calling into a destroyed activity.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();            
        }

        public override void OnBackPressed()
        {
            var currentFragment = SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);
            IBackButton backFragment;
            // The fragment consumes the press itself, and pending transactions run at once before
            // default back handling is skipped.
            if ((backFragment = (currentFragment as IBackButton)) != null)
            {
                backFragment.OnBackButtonClick();
                SupportFragmentManager.ExecutePendingTransactions();
                return;
            }
            // On the last fragment the activity closes, and LoggedOutActivity is opened first when
            // the manager counts no other activity.
            if (FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                //Try to start newest activity and finish this
                if (FragmentsManager.Instance.ActivityCount > 1)
                    Finish();
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    Finish();
                }
            }
            // This still runs after Finish in the branches above.
            base.OnBackPressed();
        }
    }
}
