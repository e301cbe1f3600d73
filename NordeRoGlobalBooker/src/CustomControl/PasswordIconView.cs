/*
 * Draws the password icon through AppStyle.DrawPassword with a fill colour and an inner fill
 * colour, sized to the view. Init first turns the two resource ids into colours, then lets XML
 * attributes replace them. OnSizeChanged keeps the size that OnDraw needs.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class PasswordIconView : View
    {
        private int _width;
        private int _height;
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public PasswordIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public PasswordIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public PasswordIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // For a 32x32 view the call draws into RectF(0, 0, 32, 32).
            AppStyle.DrawPassword(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Resolving before ObtainStyledAttributes lets each field serve as its own fallback
            // below; without this step a raw resource id would be passed as the colour.
            _fillColor = Context.Resources.GetColor(_fillColor);
            _innerFillColor = Context.Resources.GetColor(_innerFillColor);
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.PasswordIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.PasswordIconView_fillColor, _fillColor);
            _innerFillColor = (int)a.GetColor(Resource.Styleable.PasswordIconView_innerFillColor, _innerFillColor);
            // Recycled once both colours are stored.
            a.Recycle();
        }
    }
}
