using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Activities
{
    public partial class ProfileActivity
    {
        /// <summary>
        /// Shows the title and detail of a finished split-payment booking over this screen.
        /// </summary>
        private void InstanceOnOnSplitPaymentBookingComplete(object sender, SplitPaymentMessage e)
        {
            RunOnUiThread(() => new LORRIRIAAlertDialogFragment(e.Title, e.Detail, null).Show(SupportFragmentManager, "Split Payment Complete Dialog"));
        }
    }
}
