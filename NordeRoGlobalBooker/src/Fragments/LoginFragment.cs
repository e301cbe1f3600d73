/*
 * Login screen that prefills the email from the stored customer and, for non-open-auth logins, the
 * password from local settings, then validates input before calling GlobalBookerModel.EmailLogin.
 * The login callback is moved onto the UI thread, dismisses the progress dialog, and either
 * reports success through the done action or shows the returned message. The forgotten-password
 * link validates the email, asks for confirmation in a dialog, and calls SendForgottenPassword.
 * When both fields arrive prefilled, the view triggers login by itself; back navigation hides the
 * keyboard and hands the fragment to the back action.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

using App = Android.App;

namespace NordeRo.GlobalBooker.Fragments
{
    public class LoginFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Invoked only inside the LoggedIn branch of the login callback, so the value it receives
        /// is true in every call made here.
        /// </summary>
        private readonly Action<bool> _onDoneAction;
        /// <summary>
        /// Receives this fragment so the caller knows which instance to dismiss or replace.
        /// </summary>
        private readonly Action<LoginFragment> _onBackAction;
        private RelativeLayout _rootLayout;
        private EditText _txtEmail;
        private EditText _txtPassword;
        private TextView _lnkForgottenPassword;
        private Button _loginButton;
        private ProgressBar _progressBar;

        /// <summary>
        /// Leaves both actions null; every call to them uses ?.Invoke, so a fragment built this way
        /// simply does nothing on success or back.
        /// </summary>
        public LoginFragment()
        {
        }

        public LoginFragment(Action<bool> onDone, Action<LoginFragment> onBack)
        {
            _onDoneAction = onDone;
            _onBackAction = onBack;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Captured by the event handlers below, which reuse it to show and hide the soft
            // keyboard.
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

            View view = inflater.Inflate(Resource.Layout.LoginFragment, null);
            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            ((Android.Support.V7.App.AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            var actionBar = ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += delegate
            {
                OnBackButtonClick();
            };

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            _txtEmail = view.FindViewById<EditText>(Resource.Id.txtEmail);
            // A missing model, customer or email leaves the field empty, which moves focus here
            // and forces the keyboard open.
            _txtEmail.Text = GlobalBookerModel.Instance?.Customer?.Email;
            if (string.IsNullOrWhiteSpace(_txtEmail.Text))
            {
                _txtEmail.RequestFocus();
                imm.ToggleSoftInput(ShowFlags.Forced, 0);
            }

            _txtPassword = view.FindViewById<EditText>(Resource.Id.txtPassword);
            // The comparisons with false are on nullable values, so a null customer or null
            // settings skip the prefill, just like an open-auth account does.
            if (GlobalBookerModel.Instance.Customer?.IsOpenAuthCustomer == false)
            {
                if (GlobalBookerModel.Instance.LocalSettings?.OpenAuthLogin == false)
                {
                    if (!string.IsNullOrWhiteSpace(GlobalBookerModel.Instance.LocalSettings?.Password))
                    {
                        _txtPassword.Text = GlobalBookerModel.Instance.LocalSettings?.Password;
                    }
                }
            }
            // Routing through the login button makes the keyboard's Go key run exactly the same
            // validation and login path as a tap.
            _txtPassword.EditorAction += (sender, args) =>
            {
                //Allow login from keyboard from password field
                if (args.ActionId == ImeAction.Go)
                {
                    imm.HideSoftInputFromWindow(_txtPassword.WindowToken, 0);
                    _loginButton.CallOnClick();
                }
            };

            _lnkForgottenPassword = view.FindViewById<TextView>(Resource.Id.lnkForgottenPassword);
            string forgot_your_password = App.Application.Context.GetString(Resource.String.forgot_your_password);
            SpannableString content = new SpannableString(forgot_your_password);
            // Underlines the whole string, from index 0 to its length, so the text reads as a
            // link.
            content.SetSpan(new UnderlineSpan(), 0, forgot_your_password.Length, 0);
            _lnkForgottenPassword.TextFormatted = content;
            _lnkForgottenPassword.Click += (sender, args) =>
            {
                // Ignores taps once the activity is closing, since the dialogs below need a live
                // FragmentManager.
                if (Activity?.IsFinishing ?? false)
                {
                    return;
                }

                //Hide Soft Keyboard
                if (_txtEmail.IsFocused)
                {
                    _txtEmail.ClearFocus();
                }
                if (_txtPassword.IsFocused)
                {
                    _txtPassword.ClearFocus();
                }
                imm.HideSoftInputFromWindow(this._lnkForgottenPassword.WindowToken, 0);

                // IsEmailDataValid shows its own alert on failure, so this handler only has to
                // stop here.
                if (!IsEmailDataValid(_txtEmail.Text))
                {
                    return;
                }

                // The confirmation text is a format string filled with the email exactly as typed,
                // untrimmed.
                string msgToConfirm = string.Format(Resources.GetString(Resource.String.forgotten_password_email_text), _txtEmail.Text);
                var forgotPasswordDialog = new ForgotPasswordDialog(() =>
                {
                    // Runs only when the user confirms in the dialog; the progress bar stays
                    // visible until the send callback returns.
                    _progressBar.Visibility = ViewStates.Visible;
                    GlobalBookerModel.Instance.SendForgottenPassword(_txtEmail.Text, (message) =>
                    {
                        if (Activity?.IsFinishing ?? false)
                        {
                            return;
                        }

                        // The send callback may arrive off the UI thread, so view changes and the
                        // alert are posted back to it.
                        Activity?.RunOnUiThread(() =>
                        {
                            _progressBar.Visibility = ViewStates.Gone;
                            MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.forgotten_password), message, Activity);
                        });
                    });
                }, _txtEmail.Text, msgToConfirm);
                forgotPasswordDialog.Show(FragmentManager, "Forgot Password Dialog");
            };

            _loginButton = view.FindViewById<Button>(Resource.Id.btnLogin);
            _loginButton.Click += (sender, args) =>
            {
                // The email is trimmed here and again in the EmailLogin call; the password is
                // passed as typed, so its spaces count.
                if (!IsLoginDataValid(this._txtEmail.Text.Trim(), _txtPassword.Text))
                {
                    return;
                }

                var progressDialog = new ProgressDialogFragment();
                progressDialog.Show(FragmentManager, "Login Progress Dialog");

                GlobalBookerModel.Instance.EmailLogin(this._txtEmail.Text.Trim(), _txtPassword.Text, false, false, (state, message) =>
                {
                    // The login result is handled on the UI thread because the progress dialog and
                    // the alerts are views.
                    Activity?.RunOnUiThread(() =>
                    {
                        // The progress dialog is dismissed before either outcome, so a failure
                        // with an empty message just closes it silently.
                        progressDialog?.Dismiss();
                        progressDialog = null;

                        if (state == LoginState.LoggedIn)
                        {
                            _onDoneAction?.Invoke(state == LoginState.LoggedIn);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(message))
                            {
                                // After dismissing the dialog, skips the alert if the activity is
                                // closing, because the alert needs the Activity.
                                if (Activity?.IsFinishing ?? false)
                                {
                                    return;
                                }

                                //Validation Error
                                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.login), message, Activity);
                            }
                        }
                    });
                });
            };

            // This must come after the Click handler is attached: PerformClick runs that handler,
            // so prefilled credentials log in immediately.
            if (!string.IsNullOrWhiteSpace(_txtEmail.Text))
            {
                if (!string.IsNullOrWhiteSpace(_txtPassword.Text))
                {
                    _loginButton.PerformClick();
                }
                else
                {
                    // With an email already known but no password, the user is sent straight to
                    // the password field.
                    _txtPassword.RequestFocus();
                    imm.ToggleSoftInput(ShowFlags.Forced, 0);
                }
            }

            return view;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, showing only that one alert; a blank
        /// and a malformed email get the same message.
        /// </summary>
        private bool IsLoginDataValid(string email, string pass)
        {
            if (!ValidationManager.Instance.IsValueProvided(email?.Trim()))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_login_details), Resources.GetString(Resource.String.please_enter_a_valid_email_address), Activity);
                return false;
            }

            if (!ValidationManager.Instance.IsEmailValid(email?.Trim()))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_login_details), Resources.GetString(Resource.String.please_enter_a_valid_email_address), Activity);
                return false;
            }

            // A missing password and one that fails IsPasswordValid both get the short_password
            // message.
            if (!ValidationManager.Instance.IsValueProvided(pass) || !ValidationManager.Instance.IsPasswordValid(pass) )
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_login_details), Resources.GetString(Resource.String.short_password), Activity);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method validate the email, prior to attempt to reset a password. 
        /// </summary>
        private bool IsEmailDataValid(string email)
        {
            // Unlike login validation, a blank email and a malformed one get different messages
            // here.
            if (!ValidationManager.Instance.IsValueProvided(email.Trim()))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.forgotten_password), Resources.GetString(Resource.String.please_enter_a_valid_email_address), Activity);
                return false;
            }

            if (!ValidationManager.Instance.IsEmailValid(email.Trim()))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.forgotten_password), Resources.GetString(Resource.String.email_does_not_belong_to_account), Activity);
                return false;
            }

            return true;
        }

        #region IBackButton Implementation

        /// <summary>
        /// Uses _rootLayout's window token, so OnCreateView must have run before this is called.
        /// </summary>
        public void OnBackButtonClick()
        {
            //Hide Soft Keyboard
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(this._rootLayout.WindowToken, 0);

            _onBackAction?.Invoke(this);
        }

        #endregion
    }
}
