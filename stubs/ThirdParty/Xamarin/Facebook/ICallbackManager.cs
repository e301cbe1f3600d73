using Android.Content;
using Android.Runtime;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's callback manager, which hands activity results to the
    /// sign-in.
    /// </summary>
    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }
}
