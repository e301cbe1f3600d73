/*
 * Draws the rate-app icon via AppStyle.DrawRateAppIcon across the view, with a fill colour and an
 * inner fill colour. Init sets both from XML attributes or, failing that, from the resolved colour
 * resources. OnSizeChanged stores the size that OnDraw draws into.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class RateAppIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Holds a resource id until Init replaces it with an ARGB colour.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public RateAppIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public RateAppIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public RateAppIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Before layout the stored size is 0, so the rectangle is empty.
            AppStyle.DrawRateAppIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Every constructor calls this; a view built in code has null attrs, so only theme
            // values or the fallbacks apply.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.RateAppIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.RateAppIconView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _innerFillColor = (int)a.GetColor(Resource.Styleable.RateAppIconView_innerFillColor, (int)Context.Resources.GetColor(_innerFillColor));
            a.Recycle();
        }
    }
}
