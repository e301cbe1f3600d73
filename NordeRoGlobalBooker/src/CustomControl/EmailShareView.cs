/*
 * Draws the email share icon with AppStyle.DrawEmailShare over the whole view. A fill colour and a
 * share colour start as resource ids. Init replaces each with its XML attribute or, failing that,
 * the resolved resource colour. The size captured in OnSizeChanged sets the drawing rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class EmailShareView : View
    {
        private int _width;
        private int _height;
        private int _fillColor = Resource.Color.emailShareIconFillColor;
        /// <summary>
        /// The Facebook, message and Twitter share views use the same resource id as their share
        /// colour default.
        /// </summary>
        private int _shareFillColor = Resource.Color.shareIconsInnerFillColor;

        public EmailShareView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public EmailShareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public EmailShareView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            AppStyle.DrawEmailShare(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _shareFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // With defStyleRes 0, values come only from the attribute set, the default style
            // attribute and the theme, before the fallbacks below.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EmailShareView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.EmailShareView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _shareFillColor = (int)a.GetColor(Resource.Styleable.EmailShareView_shareFillColor, (int)Context.Resources.GetColor(_shareFillColor));
            a.Recycle();
        }
    }
}
