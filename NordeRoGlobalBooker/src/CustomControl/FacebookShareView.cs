/*
 * Draws the Facebook share icon with AppStyle.DrawFacebookShare, sized to the view. Init resolves
 * the fill and share colour defaults from resources and lets XML attributes replace them.
 * OnSizeChanged stores the dimensions that OnDraw turns into a rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class FacebookShareView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Holds a resource id until Init stores the resulting ARGB colour here.
        /// </summary>
        private int _fillColor = Resource.Color.facebookShareIconFillColor;
        private int _shareFillColor = Resource.Color.shareIconsInnerFillColor;

        public FacebookShareView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public FacebookShareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public FacebookShareView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Here the share colour is passed before the fill colour, the reverse of the email,
            // message and Twitter share views; keep this order when editing either argument.
            AppStyle.DrawFacebookShare(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _shareFillColor, _fillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // A view built in code passes null attrs, so only theme values or the resource
            // fallbacks apply.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.FacebookShareView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.FacebookShareView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _shareFillColor = (int)a.GetColor(Resource.Styleable.FacebookShareView_shareFillColor, (int)Context.Resources.GetColor(_shareFillColor));
            a.Recycle();
        }
    }
}
