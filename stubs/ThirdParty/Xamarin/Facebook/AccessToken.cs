namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for a Facebook access token. There is none until one is set as the current token,
    /// which only a test or the host's facebook action does.
    /// </summary>
    public class AccessToken : Java.Lang.Object
    {
        public AccessToken(string token)
        {
            Token = token;
        }

        public static AccessToken CurrentAccessToken { get; set; }

        public string Token { get; }
    }
}
