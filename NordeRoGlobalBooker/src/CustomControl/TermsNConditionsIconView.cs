/*
 * Draws the terms and conditions icon via AppStyle.DrawTermsNConditionIcon over the view, in a
 * fill colour and an inner fill colour. Init picks each colour from an XML attribute or from its
 * colour resource. OnSizeChanged records the size that OnDraw draws into.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class TermsNConditionsIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Begins as a resource id; Init replaces it with the ARGB colour passed to the drawing
        /// call.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public TermsNConditionsIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public TermsNConditionsIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public TermsNConditionsIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // The rectangle covers the full stored size, for example RectF(0, 0, 50, 50) for a
            // 50x50 view.
            AppStyle.DrawTermsNConditionIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // No fallback style resource is given, so an attribute not set in XML, a style or the
            // theme takes the resource colour below.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TermsNConditionsIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.TermsNConditionsIconView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _innerFillColor = (int)a.GetColor(Resource.Styleable.TermsNConditionsIconView_innerFillColor, (int)Context.Resources.GetColor(_innerFillColor));
            a.Recycle();
        }
    }
}
