/*
 * Draws an info icon in one colour via AppStyle.DrawInfoIcon, filling the view's current size.
 * Init reads the colour from the InfoIconView styleable. OnSizeChanged keeps the dimensions that
 * OnDraw uses to build its rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class InfoView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Init passes this initial value as the fallback when it reads the infoIconColor
        /// attribute.
        /// </summary>
        private int _infoIconColor = Resource.Color.infoIconColor;

        public InfoView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public InfoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public InfoView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // For example, a 24x24 view draws into RectF(0, 0, 24, 24).
            AppStyle.DrawInfoIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _infoIconColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // The attributes come from the InfoIconView styleable rather than from one named after
            // this class.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.InfoIconView, defStyle, 0);
            _infoIconColor = (int)a.GetColor(Resource.Styleable.InfoIconView_infoIconColor, _infoIconColor);
            a.Recycle();
        }
    }
}
