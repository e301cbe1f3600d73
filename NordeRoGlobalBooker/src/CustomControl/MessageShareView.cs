/*
 * Draws the message share icon with AppStyle.DrawMessageShare over the view's bounds. Init
 * resolves a fill colour and a share colour, taking XML attributes first and the
 * messageShareIconFillColor and shareIconsInnerFillColor resources otherwise. OnSizeChanged
 * records the size used by OnDraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class MessageShareView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Starts as a resource id; it holds an ARGB colour only after Init runs.
        /// </summary>
        private int _fillColor = Resource.Color.messageShareIconFillColor;
        private int _shareFillColor = Resource.Color.shareIconsInnerFillColor;

        public MessageShareView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public MessageShareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public MessageShareView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // The fill colour comes before the share colour here, matching the email and Twitter
            // share views.
            AppStyle.DrawMessageShare(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _shareFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // A view built in code passes null attrs and 0, so only theme values or the resource
            // colours apply.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.MessageShareView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.MessageShareView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _shareFillColor = (int)a.GetColor(Resource.Styleable.MessageShareView_shareFillColor, (int)Context.Resources.GetColor(_shareFillColor));
            a.Recycle();
        }
    }
}
