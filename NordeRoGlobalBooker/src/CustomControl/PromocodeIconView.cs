/*
 * Draws the promo code icon via AppStyle.DrawPromocode in the view's bounds, using a fill colour
 * and an inner fill colour. Init reads both colours from XML attributes, falling back to the
 * resolved iconFillColor and iconInnerFillColor resources. OnSizeChanged keeps the size for
 * OnDraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class PromocodeIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Init replaces this resource id with the colour value that OnDraw passes on.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public PromocodeIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public PromocodeIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public PromocodeIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // For a 64x64 view the rectangle is RectF(0, 0, 64, 64).
            AppStyle.DrawPromocode(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.PromocodeIconView, defStyle, 0);
            // ToArgb packs the resolved Color into the int that GetColor takes as its default.
            _fillColor = (int)a.GetColor(Resource.Styleable.PromocodeIconView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
            _innerFillColor = (int)a.GetColor(Resource.Styleable.PromocodeIconView_innerFillColor, Context.Resources.GetColor(_innerFillColor).ToArgb());
            a.Recycle();
        }
    }
}
