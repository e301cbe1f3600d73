/*
 * Confirms logging out in a bottom sheet. The logout button runs the caller's action and then
 * closes the sheet, and the no button just closes it. Back presses and outside taps are ignored,
 * so the action runs only on an explicit tap.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using static Android.Support.Design.Widget.BottomSheetDialog;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    public class LogoutConfirmationBottomSheetFragment : BottomSheetDialogFragment
    {
        private readonly Action _callbackAction;
        public LogoutConfirmationBottomSheetFragment(Action callbackAction)
        {
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LogoutConfirmationBottomSheetFragment, container, false);

            var btnLogout = view.FindViewById<TextView>(Resource.Id.btnLogout);
            btnLogout.Click += (object sender, EventArgs args) =>
            {
                // Calling the action before Dismiss means it runs while the fragment is still
                // attached.
                _callbackAction();
                Dismiss();
            };

            var btnNo = view.FindViewById<TextView>(Resource.Id.btnNo);
            btnNo.Click += (object sender, EventArgs args) =>
            {
                Dismiss();
            };

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Non-cancelable, so the sheet stays open until one of the two buttons is tapped.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
