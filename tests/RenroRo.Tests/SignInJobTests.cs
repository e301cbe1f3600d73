using Android.Host;
using NordeRo.GlobalBooker.Models;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// Jobs A1-A7: start, sign-in, sign-up, sign-out, from the app's start as a user does them.
    /// </summary>
    [Collection("app")]
    public class SignInJobTests
    {
        private readonly AppFixture _app;

        public SignInJobTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void A2_LogInWithEmailAndPasswordOpensTheHomeMap()
        {
            _app.StartSignedOut();
            Phone.Tap("btnLogin");
            Phone.Type("txtEmail", "jane@example.com");
            Phone.Type("txtPassword", "wrong-password");
            Phone.Tap("btnLogin");
            Assert.Equal(LoginState.InvalidEmailPassword, AppFixture.Model.LoginState);
            Assert.Contains("[LoggedOutActivity]", Phone.Screen());

            Phone.Type("txtPassword", "secret123");
            Phone.Tap("btnLogin");
            var screen = Phone.WaitFor(s => s.Contains("[HomeActivity]"));
            Assert.Contains("txtMenuHeader: \"Jane\"", screen);
            Assert.Equal(LoginState.LoggedIn, AppFixture.Model.LoginState);
        }
    }
}
