/*
 * Draws the Twitter share icon through AppStyle.DrawTwitterShare across the view. Init resolves a
 * fill colour and a share colour, taking XML attributes first and the twitterShareIconFillColor
 * and shareIconsInnerFillColor resources otherwise. OnSizeChanged stores the size that OnDraw
 * turns into a rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class TwitterShareView : View
    {
        private int _width;
        private int _height;
        private int _fillColor = Resource.Color.twitterShareIconFillColor;
        /// <summary>
        /// The other share views use the same share colour resource, so changing that resource
        /// changes the default for all of them.
        /// </summary>
        private int _shareFillColor = Resource.Color.shareIconsInnerFillColor;

        public TwitterShareView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public TwitterShareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public TwitterShareView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // The fill colour is passed before the share colour, as in the email and message share
            // views.
            AppStyle.DrawTwitterShare(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _shareFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TwitterShareView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.TwitterShareView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            _shareFillColor = (int)a.GetColor(Resource.Styleable.TwitterShareView_shareFillColor, (int)Context.Resources.GetColor(_shareFillColor));
            // Recycled after both reads; the TypedArray is not used afterwards.
            a.Recycle();
        }
    }
}
