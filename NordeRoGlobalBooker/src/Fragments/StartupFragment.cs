using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The signed-out start: log in, sign up, or log in with Facebook when the app configuration
    /// allows it. Once the customer is signed in, the booking screen opens and the signed-out one
    /// closes.
    /// </summary>
    public class StartupFragment : Android.Support.V4.App.Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.StartupFragment, null);

            var btnLogin = view.FindViewById<Button>(Resource.Id.btnLogin);
            btnLogin.Click += (sender, args) =>
            {
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new LoginFragment(loggedIn => OpenBookingScreen(),
                    fragment => FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true)));
            };

            var btnSignup = view.FindViewById<Button>(Resource.Id.btnSignup);
            btnSignup.Click += (sender, args) => ShowSignUp(null);

            var rlLoginWithFacebook = view.FindViewById<RelativeLayout>(Resource.Id.rlLoginWithFacebook);
            rlLoginWithFacebook.Visibility = GlobalBookerModel.Instance.AppConfiguration?.FacebookLoginEnabled == true ? ViewStates.Visible : ViewStates.Gone;
            rlLoginWithFacebook.Click += (sender, args) =>
            {
                ((LoggedOutActivity)Activity).LoginWithFacebook((success, state, message, unused, details) => Activity?.RunOnUiThread(() =>
                {
                    // A Facebook user the service does not know yet signs up with the details
                    // Facebook gave.
                    if (state == LoginState.LoggedIn)
                    {
                        OpenBookingScreen();
                    }
                    else if (state == LoginState.IsNotRegistered)
                    {
                        ShowSignUp(details);
                    }
                    else if (!string.IsNullOrWhiteSpace(message))
                    {
                        MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.facebook), message, Activity);
                    }
                }));
            };

            return view;
        }

        /// <summary>
        /// Sign-up with a password, or for the Facebook user whose details are given.
        /// </summary>
        private void ShowSignUp(CustomerDetailsMain openAuthDetails)
        {
            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new RegisterUserFragment(openAuthDetails, fragment => OpenBookingScreen()));
        }

        private void OpenBookingScreen()
        {
            Activity.StartActivity(new Intent(Activity, typeof(HomeActivity)));
            ((LoggedOutActivity)Activity).ClearBackStack();
            Activity.Finish();
        }
    }
}
