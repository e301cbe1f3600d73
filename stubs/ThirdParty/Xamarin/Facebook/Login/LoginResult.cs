namespace Xamarin.Facebook.Login
{
    /// <summary>
    /// Stand-in for the result of a Facebook sign-in.
    /// </summary>
    public class LoginResult : Java.Lang.Object
    {
        public LoginResult(AccessToken accessToken)
        {
            AccessToken = accessToken;
        }

        public AccessToken AccessToken { get; }
    }
}
