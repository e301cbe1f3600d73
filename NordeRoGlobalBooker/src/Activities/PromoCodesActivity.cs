/*
 * Shows the promo code screen and keeps its lifetime in step with two shared singletons,
 * FragmentsManager and GlobalBookerModel. OnCreate loads PromoCodesFragment into frameContainer
 * and subscribes to the manager's finish request. OnResume attaches the model's split-payment
 * completion handler. OnDestroy detaches both and clears this activity's back stack, so neither
 * event calls into a destroyed screen. Back presses go first to an IBackButton fragment; otherwise
 * the back-stack and activity counts decide between plain closing and opening the signed-out
 * screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class PromoCodesActivity : AppCompatActivity
    {
        /// <summary>
        /// Promo code screen hosting PromoCodesFragment.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PromoCodesActivity);

            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new PromoCodesFragment());

            // Shared finish event; only the matching instance closes itself.
            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        private void FragmentsManagerOnCallFinish(object sender, object activity)
        {
            // Plain reference equality, so another PromoCodesActivity instance in the task is not
            // matched.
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
                case Android.Resource.Id.Home:
                    // Home closes the screen directly and skips OnBackPressed, so an IBackButton
                    // fragment gets no say.
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            // Removing a handler that was never attached has no effect, so this also works when
            // OnResume did not run.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;

            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            // IBackButton fragments consume the press; pending transactions run straight away.
            if (currentFragment is IBackButton)
            {
                ((IBackButton)currentFragment).OnBackButtonClick();
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // On the last fragment, either close and return to an earlier activity, or open the
            // signed-out screen when this is the only one tracked.
            if (FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                if (FragmentsManager.Instance.ActivityCount > 1)
                    this.Finish();
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    this.Finish();
                }
            }

            // Reached in every case except an IBackButton fragment, including right after Finish
            // above; with a count other than 1, the base handler alone decides.
            base.OnBackPressed();
        }
    }
}
