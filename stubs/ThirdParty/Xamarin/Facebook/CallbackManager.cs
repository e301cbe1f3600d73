using Android.Content;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's callback manager. No Facebook screen is ever opened, so no
    /// activity result is its own.
    /// </summary>
    internal class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            return false;
        }
    }
}
