/*
 * Verifies a new sign-up with the code sent by SMS. Submit sends the stored email and the trimmed
 * code to GlobalBookerModel.VerifyCustomer, then calls the verified callback or shows the
 * service's message. The toolbar arrow and the back button open a bottom sheet that is handed
 * ResendCode and CancelRegistration as its two actions. Each model result is handled inside
 * Activity?.RunOnUiThread, so a result that arrives after the fragment has left its activity is
 * dropped.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The code sent by SMS after sign-up. Going back offers to resend the code or to cancel the
    /// registration, since a half-registered customer cannot simply leave.
    /// </summary>
    public class SMSVerificationFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Identifies the customer in the verify, resend and cancel calls.
        /// </summary>
        private readonly string _email;
        /// <summary>
        /// Receives this fragment so the caller can remove or replace it.
        /// </summary>
        private readonly Action<SMSVerificationFragment> _onVerifiedAction;
        /// <summary>
        /// Invoked only after the service confirms the cancellation.
        /// </summary>
        private readonly Action<SMSVerificationFragment> _onCancelledAction;
        /// <summary>
        /// Assigned in OnCreateView and shared by Submit and CancelRegistration, which both show it
        /// while a call is running.
        /// </summary>
        private ProgressBar _progressBar;

        public SMSVerificationFragment(string email, Action<SMSVerificationFragment> onVerified, Action<SMSVerificationFragment> onCancelled)
        {
            _email = email;
            _onVerifiedAction = onVerified;
            _onCancelledAction = onCancelled;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SMSVerificationFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The up arrow goes through the same path as the hardware back button, so both offer
            // resend or cancel instead of simply closing.
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            var txtVerificationCode = view.FindViewById<EditText>(Resource.Id.txtVerificationCode);

            var btnSubmit = view.FindViewById<Button>(Resource.Id.btnSubmit);
            btnSubmit.Click += (sender, args) =>
            {
                _progressBar.Visibility = ViewStates.Visible;
                // The code is trimmed before sending, so stray spaces around a pasted code do not
                // fail the check.
                GlobalBookerModel.Instance.VerifyCustomer(_email, VerificationType.SMS, txtVerificationCode.Text.Trim(), (customer, message) => Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    // A returned customer is the only sign of success; a null customer means the
                    // service's message explains the failure.
                    if (customer != null)
                    {
                        _onVerifiedAction?.Invoke(this);
                    }
                    else
                    {
                        MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.verification_failed), message, Activity);
                    }
                }));
            };

            return view;
        }

        private void ResendCode()
        {
            // No progress bar is shown here, and a successful resend is silent; only a failure
            // produces an alert.
            GlobalBookerModel.Instance.ResendVerification(_email, VerificationType.SMS, (success, message) => Activity?.RunOnUiThread(() =>
            {
                if (!success)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.resend_verification_code), message, Activity);
                }
            }));
        }

        private void CancelRegistration()
        {
            _progressBar.Visibility = ViewStates.Visible;
            GlobalBookerModel.Instance.CancelRegistration(_email, (success, message) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // On success the localized confirmation is shown rather than the service text, and
                // the alert appears before the cancelled callback runs.
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.cancel_registration), success ? Resources.GetString(Resource.String.register_cancellation_success) : message, Activity);
                if (success)
                {
                    _onCancelledAction?.Invoke(this);
                }
            }));
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // The sheet decides which of the two methods runs; this fragment stays until one of
            // them completes.
            new RegistrationVerificationBottomSheetDialogFragment(ResendCode, CancelRegistration).Show(FragmentManager, "Registration Verification Sheet");
        }

        #endregion
    }
}
