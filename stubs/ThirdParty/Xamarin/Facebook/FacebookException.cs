namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's error.
    /// </summary>
    public class FacebookException : Java.Lang.Exception
    {
        public FacebookException(string message) : base(message)
        {
        }
    }
}
