/*
 * Covers starting the app, logging in, resetting a password, signing up with email verification,
 * signing in with Facebook, logging out and accepting the terms. Each test drives the app through
 * Phone and checks the server Store and AppFixture.Model.LoginState. NewCustomer is a shared
 * helper that returns a unique email with an account behind it. OpenLoginWithOldPassword first
 * logs in through the model so the app keeps the credentials, then changes the password on the
 * server and starts signed out. Tests that use it therefore begin with the failed-login message
 * showing and must dismiss it first.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Host;
using BookingServer;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Models;
using RenroRo.Host;
using Xunit;
using Resource = RenroRo.Resource;

namespace RenroRo.Tests
{
    /// <summary>
    /// Start, sign-in, sign-up, sign-out, from the app's start as a user does them.
    /// </summary>
    [Collection("app")]
    public class SignInJobTests
    {
        private readonly AppFixture _app;

        public SignInJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// A verified customer the server knows, with a new email and the password "secret123".
        /// </summary>
        internal static string NewCustomer(ServerStore store, bool acceptedTerms = true)
        {
            // Ten hex characters of a new Guid make each email unique.
            var email = "c" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
            lock (store)
            {
                store.AddCustomer(new JsonObject { ["FirstName"] = "Kim", ["LastName"] = "Test", ["Email"] = email, ["ContactNumber"] = "0871234599", ["IsVerified"] = true, ["TAndCAccepted"] = acceptedTerms }, "secret123");
            }
            return email;
        }

        /// <summary>
        /// Looks up by email under the Store lock; the sign-up test expects null when no account
        /// exists for the email.
        /// </summary>
        private StoredCustomer Customer(string email)
        {
            lock (_app.Store)
                return _app.Store.FindCustomer(email);
        }

        /// <summary>
        /// Opens the login form after signing out a customer whose password has changed on the
        /// server since: the form, filled with what the app remembers, tries it at once and fails.
        /// </summary>
        private string OpenLoginWithOldPassword()
        {
            var email = NewCustomer(_app.Store);
            // AppFixture.Call waits for EmailLogin to invoke its callback and ignores the state
            // and message; this login is what makes the app hold secret123.
            AppFixture.Call(done => AppFixture.Model.EmailLogin(email, "secret123", false, true, (state, message) => done()));
            // The server's password now differs from the one the app holds.
            Customer(email).Password = "secret456";
            _app.StartSignedOut();
            Phone.Tap("btnLogin");
            return email;
        }

        [Fact]
        public void StartOpensTheSignedOutScreenOrLogsInAgain()
        {
            _app.StartSignedOut();
            // Permissions are denied for the restart; the finally resets Device.DenyPermissions so
            // later tests do not inherit the denial, even when an assert fails.
            Phone.DenyPermissions();
            try
            {
                AppFixture.Restart();
                // With no saved login, the restart lands on the signed-out screen.
                var screen = Phone.WaitFor(s => s.Contains("[LoggedOutActivity]"));
                Assert.Contains("btnSignup: \"Sign up\"", screen);
            }
            finally
            {
                Device.DenyPermissions = false;
            }

            _app.StartSignedIn();
            // Counts server sessions for the default account's email, the one StartSignedIn uses
            // when given none.
            int Sessions()
            {
                lock (_app.Store)
                    return _app.Store.Sessions.Values.Count(c => c.Email == "jane@example.com");
            }
            int before = Sessions();
            AppFixture.Restart();
            var home = Phone.WaitFor(s => s.Contains("[HomeActivity]") && s.Contains("txtPickUpAddress"));
            Assert.Contains("txtMenuHeader: \"Jane\"", home);
            // Restarting while signed in logs in again by itself, so a count of n before must be n
            // + 1 after.
            Assert.Equal(before + 1, Sessions());
        }

        [Fact]
        public void LogInWithEmailAndPasswordOpensTheHomeMap()
        {
            var email = OpenLoginWithOldPassword();
            Assert.Contains("The email address or password is not correct.", Phone.Screen());
            // The automatic attempt with the old password leaves the model in
            // InvalidEmailPassword.
            Assert.Equal(LoginState.InvalidEmailPassword, AppFixture.Model.LoginState);
            Phone.Tap("android:button1");

            // An empty email is checked before the password.
            Phone.Type("txtEmail", "");
            Phone.Tap("btnLogin");
            Assert.Contains("Please enter a valid email address.", Phone.Screen());
            Phone.Tap("android:button1");
            Phone.Type("txtEmail", email);
            // Three characters are refused as too short.
            Phone.Type("txtPassword", "sec");
            Phone.Tap("btnLogin");
            Assert.Contains("The password is too short.", Phone.Screen());
            Phone.Tap("android:button1");

            // The server's current password logs in and opens the home map.
            Phone.Type("txtPassword", "secret456");
            Phone.Tap("btnLogin");
            var screen = Phone.WaitFor(s => s.Contains("[HomeActivity]"));
            Assert.Contains("txtMenuHeader: \"Kim\"", screen);
            Assert.Equal(LoginState.LoggedIn, AppFixture.Model.LoginState);
        }

        [Fact]
        public void ForgottenPasswordSendsTheResetEmail()
        {
            var email = OpenLoginWithOldPassword();
            Phone.Tap("android:button1");
            // An address with no account is refused before any confirmation is asked.
            Phone.Type("txtEmail", "kim@example");
            Phone.Tap("lnkForgottenPassword");
            Assert.Contains("This email address does not belong to an account.", Phone.Screen());
            Phone.Tap("android:button1");

            Phone.Type("txtEmail", email);
            Phone.Tap("lnkForgottenPassword");
            Assert.Contains($"Send password reset instructions to {email}?", Phone.Screen());
            // Confirming reports that the reset email was sent.
            Phone.Tap("btnOk");
            Assert.Contains($"We have sent an email to {email} to reset your password.", Phone.Screen());
            Phone.Tap("android:button1");
            Phone.Type("txtPassword", "secret456");
            Phone.Tap("btnLogin");
        }

        [Fact]
        public void SignUpThenCancelOrResendAndVerify()
        {
            // A fresh email, so no account exists before sign-up.
            var email = "s" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
            _app.StartSignedOut();
            Phone.Tap("btnSignup");
            Phone.Type("txtFirstName", "Sam");
            Phone.Type("txtLastName", "Signup");
            Phone.Type("txtEmail", email);
            Phone.Type("txtContactNumber", "0871234567");
            Phone.Type("txtPassword", "abcdef");
            Phone.Type("txtPasswordConfirm", "abcdef");
            Phone.Tap("signupButton");
            // Signing up moves to the verification code field.
            Assert.True(Phone.Shows("txtVerificationCode"));
            // Backing out of verification and cancelling removes the pending account, so the
            // lookup gives null.
            Phone.Back();
            Phone.Tap("btnCancelRegistration");
            Assert.Contains("Your registration has been cancelled.", Phone.Screen());
            Assert.Null(Customer(email));
            Phone.Tap("android:button1");

            // Tapping sign up again without retyping registers anew, as the lookup next shows.
            Phone.Tap("signupButton");
            var firstCode = Customer(email).VerificationCode;
            Phone.Back();
            // Resending issues a different code, and the first one is then refused.
            Phone.Tap("btnResendCode");
            var code = Customer(email).VerificationCode;
            Assert.NotEqual(firstCode, code);
            Phone.Type("txtVerificationCode", firstCode);
            Phone.Tap("btnSubmit");
            Assert.Contains("The verification code is not correct.", Phone.Screen());
            Phone.Tap("android:button1");
            Phone.Type("txtVerificationCode", code);
            // The current code verifies the account and logs in, as the checks after the home map
            // confirms.
            Phone.Tap("btnSubmit");

            var screen = Phone.WaitFor(s => s.Contains("[HomeActivity]"));
            Assert.Contains("txtMenuHeader: \"Sam\"", screen);
            Assert.True((bool)Customer(email).Details["IsVerified"]);
            Assert.Equal(LoginState.LoggedIn, AppFixture.Model.LoginState);
        }

        [Fact]
        public void SignUp_FieldChecksStopAtTheFirstThatFails()
        {
            // DetailsErrorMessage returns the resource id of the first failing check, in the order
            // first name, name length, last name, email, contact number, and 0 when all pass; each
            // case keeps the earlier fields valid so only the one under test fails. For example,
            // 60 letters fail on length, and " Ann " with spaces around it passes.
            Assert.Equal(Resource.String.invalid_first_name, RegisterUserFragment.DetailsErrorMessage("", "Lee", "x", "1"));
            Assert.Equal(Resource.String.first_name_too_long, RegisterUserFragment.DetailsErrorMessage(new string('a', 60), "Lee", "x", "1"));
            Assert.Equal(Resource.String.invalid_last_name, RegisterUserFragment.DetailsErrorMessage("Ann", "L@e", "x", "1"));
            Assert.Equal(Resource.String.please_enter_a_valid_email_address, RegisterUserFragment.DetailsErrorMessage("Ann", "Lee", "ann@", "1"));
            Assert.Equal(Resource.String.invalid_contact_number, RegisterUserFragment.DetailsErrorMessage("Ann", "Lee", "ann@example.com", "12345"));
            Assert.Equal(0, RegisterUserFragment.DetailsErrorMessage(" Ann ", "Lee", "ann@example.com", "0871234567"));
            // PasswordErrorMessage checks length before matching: "abc" twice matches but is still
            // too short.
            Assert.Equal(Resource.String.short_password_reg, RegisterUserFragment.PasswordErrorMessage("abc", "abc"));
            Assert.Equal(Resource.String.password_do_not_match, RegisterUserFragment.PasswordErrorMessage("abcdef", "abcdeg"));
            Assert.Equal(0, RegisterUserFragment.PasswordErrorMessage("abcdef", "abcdef"));
        }

        [Fact]
        public void FacebookLoginSignsUpAnUnknownUserThenLogsIn()
        {
            // The email is built from the user id, so both are unique to this run.
            var userID = Guid.NewGuid().ToString("N");
            var email = "f" + userID.Substring(0, 10) + "@example.com";
            void SignInWithFacebook()
            {
                // The id and name given here are what reach the sign-up form and the server
                // record, as the asserts show.
                App.Act("facebook " + userID + " Fay Book");
                Phone.Tap("rlLoginWithFacebook");
            }
            try
            {
                _app.StartSignedOut();
                SignInWithFacebook();
                Assert.Equal("Fay", Phone.Text("txtFirstName"));
                // A Facebook sign-up asks for no password.
                Assert.False(Phone.Shows("txtPassword"));
                Phone.Type("txtEmail", email);
                Phone.Type("txtContactNumber", "0871234567");
                Phone.Tap("signupButton");
                Phone.Type("txtVerificationCode", Customer(email).VerificationCode);
                Phone.Tap("btnSubmit");
                Assert.Contains("txtMenuHeader: \"Fay\"", Phone.WaitFor(s => s.Contains("[HomeActivity]")));
                Assert.Equal(userID, (string)Customer(email).Details["OAuthProviderUserID"]);

                // The second time the user is known, so sign-in goes straight to the home map.
                _app.StartSignedOut();
                SignInWithFacebook();
                Assert.Contains("txtMenuHeader: \"Fay\"", Phone.WaitFor(s => s.Contains("[HomeActivity]")));
                Assert.Equal(email, AppFixture.Model.Customer.Email);
            }
            finally
            {
                // Logging out of Facebook in the finally keeps later tests from starting with a
                // Facebook session.
                Xamarin.Facebook.Login.LoginManager.Instance.LogOut();
            }
        }

        [Fact]
        public void LogOutWithBackOrFromTheDrawer()
        {
            _app.StartSignedIn();
            // Back on the home map asks first; No keeps the user logged in.
            Phone.Back();
            Phone.Tap("btnNo");
            Assert.Contains("[HomeActivity]", Phone.Screen());
            Assert.Equal(LoginState.LoggedIn, AppFixture.Model.LoginState);
            // Back again, then Logout, leaves for the signed-out screen.
            Phone.Back();
            Phone.Tap("btnLogout");
            Assert.Contains("[LoggedOutActivity]", Phone.WaitFor(s => s.Contains("[LoggedOutActivity]")));

            _app.StartSignedIn();
            // The token is taken before logging out so that removal of the server session can be
            // checked.
            var token = AppFixture.Model.LoginSessionToken;
            Phone.Menu("m_logout");
            Assert.Contains("btnLogin: \"Log in\"", Phone.WaitFor(s => s.Contains("[LoggedOutActivity]")));
            Assert.Equal(LoginState.LoggedOut, AppFixture.Model.LoginState);
            lock (_app.Store)
                Assert.False(_app.Store.Sessions.ContainsKey(token));
        }

        [Fact]
        public void CustomerAcceptsTheTermsAndConditions()
        {
            // The customer has not accepted the terms, so starting signed in shows the terms
            // dialog, whose text the returned screen holds.
            var email = NewCustomer(_app.Store, false);
            var screen = _app.StartSignedIn(email);
            Assert.Contains("lblDescription: \"By booking you agree", screen);
            // btnOne accepts, which updates both the server record and the model.
            Phone.Tap("btnOne");
            Assert.True((bool)Customer(email).Details["TAndCAccepted"]);
            Assert.True(AppFixture.Model.Customer.TermsAndConditionsAccepted);

            // On the next start the terms dialog is not shown again.
            Assert.DoesNotContain("btnOne", _app.StartSignedIn(email));
        }
    }
}
