using Android.Runtime;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's sign-in callback.
    /// </summary>
    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }
}
