/*
 * Draws a home location icon with AppStyle.DrawHomeLocation in the view's bounds, using a fill
 * colour and an inner fill colour. Init resolves both from the iconFillColor and
 * iconInnerFillColor resources unless XML attributes supply them. OnSizeChanged records the size
 * that OnDraw needs.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class HomeFavouriteView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Init replaces this resource id with a colour; the defaults are the same as in the other
        /// two-colour icon views.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public HomeFavouriteView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public HomeFavouriteView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public HomeFavouriteView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Uses the stored size; with no layout yet the rectangle is 0x0.
            AppStyle.DrawHomeLocation(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Reads the HomeFavouriteView styleable with no fallback style resource, so missing
            // attributes fall back to the resource colours below.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.HomeFavouriteView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.HomeFavouriteView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _innerFillColor = (int)a.GetColor(Resource.Styleable.HomeFavouriteView_innerFillColor, (int)Context.Resources.GetColor(_innerFillColor));
            a.Recycle();
        }
    }
}
