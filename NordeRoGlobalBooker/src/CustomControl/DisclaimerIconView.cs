/*
 * Renders a disclaimer icon by handing all drawing to AppStyle.DrawDisclaimerIcon. Construction
 * runs Init, which turns the two colour fields from resource ids into ARGB values, and XML
 * attributes can override either colour. OnSizeChanged records the view size, and OnDraw paints
 * into a rectangle of that size.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class DisclaimerIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Starts as a colour resource id; Init overwrites it with an ARGB colour before any draw.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public DisclaimerIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public DisclaimerIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public DisclaimerIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // The rectangle spans the whole view, so a 48x48 view draws into RectF(0, 0, 48, 48);
            // before any size change both fields are 0.
            AppStyle.DrawDisclaimerIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.DisclaimerIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.DisclaimerIconView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
            _innerFillColor = (int)a.GetColor(Resource.Styleable.DisclaimerIconView_innerFillColor, Context.Resources.GetColor(_innerFillColor).ToArgb());
            a.Recycle();
        }
    }
}
