/*
 * Offers two choices in a bottom sheet during registration verification: resend the code or cancel
 * the registration. Each button runs its own caller-supplied action and then dismisses the sheet,
 * so exactly one action runs per tap. There is no plain close button.
 */
using System;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    public class RegistrationVerificationBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private readonly Action _resendAction;
        private readonly Action _cancelRegistrationAction;

        public RegistrationVerificationBottomSheetDialogFragment(Action resendAction, Action cancelRegistrationAction)
        {
            _resendAction = resendAction;
            _cancelRegistrationAction = cancelRegistrationAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RegistrationVerificationBottomSheetDialogFragmentLayout, container, false);

            var btnResendCode = view.FindViewById<TextView>(Resource.Id.btnResendCode);
            btnResendCode.Click += (object sender, EventArgs args) =>
            {
                // Both actions are invoked directly, so the caller must pass non-null delegates,
                // or the tap throws NullReferenceException.
                _resendAction();
                Dismiss();
            };

            var btnCancelRegistration = view.FindViewById<TextView>(Resource.Id.btnCancelRegistration);
            btnCancelRegistration.Click += (object sender, EventArgs args) =>
            {
                _cancelRegistrationAction();
                Dismiss();
            };

            return view;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Back presses and outside taps are disabled, so the user must choose one of the two
            // actions.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
