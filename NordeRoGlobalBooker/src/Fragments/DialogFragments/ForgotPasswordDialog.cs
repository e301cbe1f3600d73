/*
 * Shows a message with send and cancel buttons, storing the confirm action, address and message
 * given to its constructor until the view is built; the email itself is never shown or sent from
 * here.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Managers;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Asks whether to send the password reset e-mail. The send button is enabled only for a
    /// well-formed address and runs the confirm action; Cancel just closes.
    /// </summary>
    public class ForgotPasswordDialog : DialogFragment
    {
        private readonly Action _onConfirmAction;
        private readonly string _email;
        private readonly string _message;

        public ForgotPasswordDialog(Action onConfirmAction, string email, string message)
        {
            _onConfirmAction = onConfirmAction;
            _email = email;
            _message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ForgotPasswordDialog, container, false);

            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = _message;

            var btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            // Surrounding spaces are trimmed before the check, which runs once when the view is
            // built; nothing re-checks it while the dialog is open.
            btnOk.Enabled = ValidationManager.Instance.IsEmailValid(_email?.Trim());
            btnOk.Click += (sender, args) =>
            {
                // A null action is skipped, yet the dialog still closes.
                _onConfirmAction?.Invoke();
                Dismiss();
            };
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) => Dismiss();

            return view;
        }
    }
}
