/*
 * Draws a Facebook login button graphic through AppStyle.DrawFacebook, passing a text colour and a
 * button colour. Both colours begin as resource ids and are resolved in Init, where XML attributes
 * take precedence. OnSizeChanged keeps the view size for OnDraw's rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class FacebookLoginIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// OrView uses the same resource ids as its defaults, so both views match unless an
        /// attribute overrides them.
        /// </summary>
        private int _textColor = Resource.Color.loggedFacebookIconButtonTextColor;
        private int _buttonColor = Resource.Color.loggedFacebookIconButtonColor;

        public FacebookLoginIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public FacebookLoginIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public FacebookLoginIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            _width = width;
            _height = height;

            base.OnSizeChanged(width, height, oldWidth, oldHeight);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The argument order is text colour, then button colour, unlike OrView, which passes
            // its view colour first.
            AppStyle.DrawFacebook(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _textColor, _buttonColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.FacebookLoginIconView, defStyle, 0);
            _textColor = (int)a.GetColor(Resource.Styleable.FacebookLoginIconView_textColor, (int)Context.Resources.GetColor(_textColor));
            _buttonColor = (int)a.GetColor(Resource.Styleable.FacebookLoginIconView_buttonColor, (int)Context.Resources.GetColor(_buttonColor));
            // Recycled after both reads, since a recycled TypedArray must not be used again.
            a.Recycle();
        }
    }
}
