/*
 * A custom view that draws the user icon through AppStyle.DrawUser, with an outer fill colour and
 * an inner fill colour and AspectFill resizing. Init first resolves both colours from resources,
 * then lets the view's styled attributes override them. OnSizeChanged stores the size, which gives
 * the drawing rectangle in OnDraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class UserIconView : View
    {
        private int _width;
        private int _height;

        /// <summary>
        /// Both colour fields start as resource IDs and hold ARGB values once Init has run.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public UserIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public UserIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public UserIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        /// <summary>
        /// The width and height are 0 until the first layout, so the icon is drawn into an empty
        /// rectangle before then.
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
            AppStyle.DrawUser(canvas,
                new RectF(0, 0, _width, _height),
                AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Each resource ID is turned into an ARGB colour here, so it can serve as the fallback
            // for the attribute lookup below.
            _fillColor = Context.Resources.GetColor(_fillColor).ToArgb();
            _innerFillColor = Context.Resources.GetColor(_innerFillColor).ToArgb();

            // Each attribute that is present overrides its own default colour. The two colours
            // are resolved independently.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.UserIconView, defStyle, 0);
            _fillColor = a.GetColor(Resource.Styleable.UserIconView_fillColor, _fillColor);
            _innerFillColor = a.GetColor(Resource.Styleable.UserIconView_innerFillColor, _innerFillColor);

            // Recycling frees the styled attributes array. The array must not be read after this
            // call.
            a.Recycle();
        }
    }
}
