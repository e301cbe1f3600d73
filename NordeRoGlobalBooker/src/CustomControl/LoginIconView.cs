/*
 * Draws the login icon in one colour via AppStyle.DrawLogIn across the whole view. Init sets the
 * colour from the fillColor attribute or its resource fallback. OnSizeChanged stores the width and
 * height that OnDraw turns into a rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class LoginIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Holds a resource id until Init replaces it with the colour passed to DrawLogIn.
        /// </summary>
        private int _fillColor = Resource.Color.loginIconFillColor;

        public LoginIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public LoginIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public LoginIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Before the first size change both fields are 0, giving RectF(0, 0, 0, 0); a 40x40
            // view gives RectF(0, 0, 40, 40).
            AppStyle.DrawLogIn(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // A missing fillColor attribute uses the loginIconFillColor colour resource. No fallback style resource is
            // set.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LoginIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.LoginIconView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            // Recycled only after the colour is read.
            a.Recycle();
        }
    }
}
