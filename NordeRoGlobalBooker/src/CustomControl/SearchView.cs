/*
 * Draws a search icon with AppStyle.DrawSearchIcon over the view, in a fill colour and an inner
 * fill colour. Init resolves both from XML attributes or colour resources, and OnSizeChanged keeps
 * the size that OnDraw uses. The class shares its name with the platform SearchView widget, but it
 * extends View and only draws.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class SearchView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Stays a resource id until Init stores the resolved colour.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public SearchView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // A 36x36 view draws into RectF(0, 0, 36, 36); before layout the rectangle is 0x0.
            AppStyle.DrawSearchIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Each missing attribute falls back to the colour of the resource the field already holds.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.SearchView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.SearchView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
            _innerFillColor = (int)a.GetColor(Resource.Styleable.SearchView_innerFillColor, Context.Resources.GetColor(_innerFillColor).ToArgb());
            // Recycled after both reads.
            a.Recycle();
        }
    }
}
