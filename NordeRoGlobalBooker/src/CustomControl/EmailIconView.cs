/*
 * Draws the email icon through AppStyle.DrawEmailIcon, filling the view's current bounds. Init
 * first resolves the two colour resource ids to ARGB values, then lets XML or theme attributes
 * override them. OnSizeChanged stores the size that OnDraw later uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class EmailIconView : View
    {
        private int _width;
        private int _height;
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public EmailIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public EmailIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public EmailIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Uses the stored size, so drawing before the first layout yields an empty 0x0
            // rectangle.
            AppStyle.DrawEmailIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Resolving the resource ids first lets the attribute lookups below use the fields
            // themselves as fallbacks.
            _fillColor = Context.Resources.GetColor(_fillColor);
            _innerFillColor = Context.Resources.GetColor(_innerFillColor);
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EmailIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.EmailIconView_fillColor, _fillColor);
            _innerFillColor = (int)a.GetColor(Resource.Styleable.EmailIconView_innerFillColor, _innerFillColor);
            // Recycle hands the TypedArray back to the system, so it is called only after both
            // colours are read.
            a.Recycle();
        }
    }
}
