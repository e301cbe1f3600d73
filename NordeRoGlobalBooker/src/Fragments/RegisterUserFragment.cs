/*
 * Sign Up validates the details with DetailsErrorMessage and, unless the user came from Facebook,
 * the passwords with PasswordErrorMessage, then builds the customer details and calls
 * RegisterCustomer. When the service asks for verification, an SMS verification screen is stacked
 * on top; its success removes it and continues to SignIn, while its cancel only removes it. SignIn
 * uses the email login or the open-auth login depending on the details, and OnSignedIn decides on
 * the UI thread whether the done callback runs. DetailsErrorMessage and PasswordErrorMessage are
 * static and read no fragment state.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Sign-up: name, email, mobile and password (a Facebook user signs up without a password),
    /// then the SMS code when the service asks for one, then sign-in. The done callback runs once
    /// the new customer is signed in.
    /// </summary>
    public class RegisterUserFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Non-null only for a Facebook sign-up; it prefills the form, hides the password rows and
        /// skips the password check.
        /// </summary>
        private readonly CustomerDetailsMain _openAuthDetails;
        private readonly Action<RegisterUserFragment> _onDoneAction;
        private EditText _txtFirstName;
        private EditText _txtLastName;
        private EditText _txtEmail;
        private EditText _txtContactNumber;
        /// <summary>
        /// Still read by SignIn after registration, so its text is the password used to sign in.
        /// </summary>
        private EditText _txtPassword;
        private EditText _txtPasswordConfirm;
        private EditText _txtPromoCode;
        private ProgressBar _progressBar;

        public RegisterUserFragment(CustomerDetailsMain openAuthDetails, Action<RegisterUserFragment> onDone)
        {
            _openAuthDetails = openAuthDetails;
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RegisterUserFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _txtFirstName = view.FindViewById<EditText>(Resource.Id.txtFirstName);
            _txtLastName = view.FindViewById<EditText>(Resource.Id.txtLastName);
            _txtEmail = view.FindViewById<EditText>(Resource.Id.txtEmail);
            _txtContactNumber = view.FindViewById<EditText>(Resource.Id.txtContactNumber);
            _txtPassword = view.FindViewById<EditText>(Resource.Id.txtPassword);
            _txtPasswordConfirm = view.FindViewById<EditText>(Resource.Id.txtPasswordConfirm);
            _txtPromoCode = view.FindViewById<EditText>(Resource.Id.txtPromoCode);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // Facebook gives the names and, when the user allows it, the email.
            if (_openAuthDetails != null)
            {
                _txtFirstName.Text = _openAuthDetails.FirstName;
                _txtLastName.Text = _openAuthDetails.LastName;
                _txtEmail.Text = _openAuthDetails.Email;
                // Only the password rows are hidden; the mobile and promo code fields stay for
                // Facebook users.
                view.FindViewById<RelativeLayout>(Resource.Id.rlPassword).Visibility = ViewStates.Gone;
                view.FindViewById<RelativeLayout>(Resource.Id.rlPasswordConfirm).Visibility = ViewStates.Gone;
            }

            var signupButton = view.FindViewById<Button>(Resource.Id.signupButton);
            signupButton.Click += (sender, args) =>
            {
                int errorMessageId = DetailsErrorMessage(_txtFirstName.Text, _txtLastName.Text, _txtEmail.Text, _txtContactNumber.Text);
                // The password check runs only when the details pass, so one message is shown at a
                // time.
                if (errorMessageId == 0 && _openAuthDetails == null)
                {
                    errorMessageId = PasswordErrorMessage(_txtPassword.Text, _txtPasswordConfirm.Text);
                }

                if (errorMessageId != 0)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_sign_up_details), Resources.GetString(errorMessageId), Activity);
                    return;
                }

                // A Facebook sign-up keeps the other fields of its details through the clone; an
                // ordinary one starts from empty details.
                var details = _openAuthDetails?.Clone() as CustomerDetailsMain ?? new CustomerDetailsMain();
                details.FirstName = _txtFirstName.Text.Trim();
                details.LastName = _txtLastName.Text.Trim();
                details.Email = _txtEmail.Text.Trim();
                details.ContactNumber = _txtContactNumber.Text.Trim();

                _progressBar.Visibility = ViewStates.Visible;
                // No password goes to the service for Facebook, and a blank promo code is sent as
                // null rather than as an empty string.
                GlobalBookerModel.Instance.RegisterCustomer(details, _openAuthDetails == null ? _txtPassword.Text : null, string.IsNullOrWhiteSpace(_txtPromoCode.Text) ? null : _txtPromoCode.Text.Trim(),
                    (success, message, customer, doVerify, verificationText, paymentGateway, paymentMethods, updatePaymentMethod) => Activity?.RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Gone;
                        if (!success)
                        {
                            // An empty message from the service falls back to the generic server
                            // error text.
                            MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.sign_up_failed), string.IsNullOrWhiteSpace(message) ? Resources.GetString(Resource.String.server_error) : message, Activity);
                            return;
                        }

                        // Without verification the customer is signed in straight away.
                        if (!doVerify)
                        {
                            SignIn(details);
                            return;
                        }

                        // Until the code is entered the customer is in registration; cancelling it
                        // comes back to this form.
                        GlobalBookerModel.Instance.LoginState = LoginState.InRegistration;
                        // The first callback is the verified path: remove the SMS screen, then
                        // sign in. The second only removes it, leaving this form as it was.
                        FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new SMSVerificationFragment(details.Email,
                            fragment =>
                            {
                                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                                SignIn(details);
                            },
                            fragment => FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true)));
                    }));
            };

            return view;
        }

        /// <summary>
        /// The id of the message for the first name, last name, email or mobile check that fails,
        /// in that order, or 0 when all pass. The profile screen uses the same checks.
        /// </summary>
        public static int DetailsErrorMessage(string firstName, string lastName, string email, string contactNumber)
        {
            var validation = ValidationManager.Instance;

            // Each check returns at the first failure, so for an over-long and malformed first
            // name only first_name_too_long is reported.
            if (!validation.IsValidFirstNameLength(firstName?.Trim()))
                return Resource.String.first_name_too_long;
            // This test gets the untrimmed name, with null turned into an empty string, while the
            // length test gets the trimmed one.
            if (!validation.IsValidFirstName(firstName ?? string.Empty))
                return Resource.String.invalid_first_name;
            if (!validation.IsValidLastNameLength(lastName?.Trim()))
                return Resource.String.last_name_too_long;
            if (!validation.IsValidLastName(lastName?.Trim()))
                return Resource.String.invalid_last_name;
            if (!validation.IsEmailValid(email?.Trim()))
                return Resource.String.please_enter_a_valid_email_address;
            if (!validation.IsValidContactNumber(contactNumber?.Trim()))
                return Resource.String.contact_number_too_long;
            // contactNumber.Trim() runs only when IsMobileNumberProvided returned true, since ||
            // stops at the first true operand.
            if (!validation.IsMobileNumberProvided(contactNumber) || !validation.IsMobileNumberValid(contactNumber.Trim()))
                return Resource.String.invalid_contact_number;

            return 0;
        }

        /// <summary>
        /// The id of the message for a password under 6 characters or a confirmation that differs,
        /// or 0 when both pass.
        /// </summary>
        public static int PasswordErrorMessage(string password, string passwordConfirm)
        {
            // Validity is tested before the match, so a short password that matches its
            // confirmation still gets short_password_reg.
            if (!ValidationManager.Instance.IsPasswordValid(password))
                return Resource.String.short_password_reg;
            if (!ValidationManager.Instance.IsPasswordMatch(password, passwordConfirm))
                return Resource.String.password_do_not_match;

            return 0;
        }

        /// <summary>
        /// Signs the new customer in the way a returning one signs in: with the password, or as
        /// the Facebook user.
        /// </summary>
        private void SignIn(CustomerDetailsMain details)
        {
            _progressBar.Visibility = ViewStates.Visible;
            // details is the clone of the Facebook details or a fresh object, and its
            // IsOpenAuthCustomer picks the login path.
            if (details.IsOpenAuthCustomer)
            {
                // The success flag is dropped; OnSignedIn judges only the login state.
                GlobalBookerModel.Instance.OpenAuthLogin(details, null, false, false, (success, state, message) => OnSignedIn(state, message));
            }
            else
            {
                // The raw password field text is used, untrimmed, just as it was sent to
                // RegisterCustomer.
                GlobalBookerModel.Instance.EmailLogin(details.Email, _txtPassword.Text, false, false, OnSignedIn);
            }
        }

        private void OnSignedIn(LoginState state, string message)
        {
            // The result is moved onto the UI thread; with no Activity, after detaching, it is
            // dropped.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // Any state other than LoggedIn counts as failure, with unable_to_login shown when
                // the message is blank.
                if (state == LoginState.LoggedIn)
                {
                    _onDoneAction?.Invoke(this);
                }
                else
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.login), string.IsNullOrWhiteSpace(message) ? Resources.GetString(Resource.String.unable_to_login) : message, Activity);
                }
            });
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // Back only removes the form; the done callback does not run.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }

        #endregion
    }
}
