using Android.Content;
using Android.Util;
using Android.Widget;

namespace Xamarin.Facebook.Login.Widget
{
    /// <summary>
    /// Stand-in for the Facebook sign-in button: a plain button.
    /// </summary>
    public class LoginButton : Button
    {
        public LoginButton(Context context) : base(context)
        {
        }

        public LoginButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
