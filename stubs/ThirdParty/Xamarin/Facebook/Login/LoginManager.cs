using System.Collections.Generic;
using Android.App;

namespace Xamarin.Facebook.Login
{
    /// <summary>
    /// Stand-in for the Facebook sign-in. It never signs in by itself: a sign-in succeeds only
    /// when a test or the host's facebook action has set AccessToken.CurrentAccessToken, and is
    /// cancelled otherwise.
    /// </summary>
    public class LoginManager : Java.Lang.Object
    {
        private IFacebookCallback _callback;

        public static LoginManager Instance { get; } = new LoginManager();

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            _callback = callback;
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            if (AccessToken.CurrentAccessToken == null)
            {
                _callback?.OnCancel();
                return;
            }
            _callback?.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Profile.CurrentProfile = null;
        }
    }
}
