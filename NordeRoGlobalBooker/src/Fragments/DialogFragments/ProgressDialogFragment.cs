/*
 * Shows a blocking dialog with no title on a transparent window, containing only the progress
 * layout. Back presses and outside taps do not close it, so whoever shows it has to call Dismiss.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class ProgressDialogFragment : DialogFragment {

        public ProgressDialogFragment() {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

            View v = inflater.Inflate(Resource.Layout.ProgressDialogFragment, container, false);

            // Dialog is null when the fragment is embedded rather than shown as a dialog, and the
            // window changes are skipped then.
            if (Dialog?.Window != null) {
                Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            }
            return v;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) {
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
