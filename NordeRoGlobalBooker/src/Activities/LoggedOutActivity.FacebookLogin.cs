using System;
using System.Collections.Generic;
using NordeRo.GlobalBooker.Models;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace NordeRo.GlobalBooker.Activities
{
    public partial class LoggedOutActivity
    {
        /// <summary>
        /// Signs in with Facebook. Once Facebook gives a token and the user's profile, the
        /// customer signs in through the model as a Facebook customer and the result goes to the
        /// callback; a cancelled Facebook sign-in gives no result.
        /// </summary>
        public void LoginWithFacebook(Action<bool, LoginState, string, bool, CustomerDetailsMain> callbackAction)
        {
            _callbackManager = CallbackManagerFactory.Create();
            LoginManager.Instance.RegisterCallback(_callbackManager, new FacebookCallback<LoginResult>
            {
                HandleSuccess = loginResult =>
                {
                    _loginResult = loginResult;
                    // The profile may arrive after the token; the tracker then waits for it.
                    if (Profile.CurrentProfile != null)
                    {
                        ProcessFacebookLoginResult(Profile.CurrentProfile, callbackAction);
                    }
                    else
                    {
                        new CustomProfileTracker { HandleCurrentProfileChanged = (oldProfile, currentProfile) => ProcessFacebookLoginResult(currentProfile, callbackAction) };
                    }
                },
                HandleError = error => callbackAction?.Invoke(false, LoginState.LoggedOut, Resources.GetString(Resource.String.facebook_login_failed), false, null)
            });
            LoginManager.Instance.LogInWithReadPermissions(this, new List<string> { "public_profile", "email" });
        }
    }
}
