/*
 * A custom view that draws the sign-up icon over its whole area through AppStyle.DrawSignUp, using
 * AspectFill resizing. The fill colour comes from the view's fillColor attribute, or else from a
 * colour resource. OnSizeChanged records the size that each OnDraw uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class SignUpIconView : View
    {
        private int _width;
        private int _height;

        /// <summary>
        /// Holds a colour resource ID until Init replaces it with the resolved colour.
        /// </summary>
        private int _fillColor = Resource.Color.signUpIconFillColor;

        public SignUpIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public SignUpIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public SignUpIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        /// <summary>
        /// The size stays 0 by 0 until layout calls this, so a draw before that gets an empty
        /// rectangle.
        /// </summary>
        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            _width = width;
            _height = height;

            base.OnSizeChanged(width, height, oldWidth, oldHeight);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            AppStyle.DrawSignUp(canvas,
                new RectF(0, 0, _width, _height),
                AppStyle.ResizingBehavior.AspectFill, _fillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.SignupIconView, defStyle, 0);
            // The resource colour is only the default. An XML fillColor attribute on the view
            // overrides it.
            _fillColor = a.GetColor(Resource.Styleable.SignupIconView_fillColor, Context.Resources.GetColor(_fillColor));

            a.Recycle();
        }
    }
}
