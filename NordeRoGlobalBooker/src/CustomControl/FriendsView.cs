/*
 * Draws a single-colour friends graphic via AppStyle.DrawFriends across the view's full bounds.
 * Init resolves the one fill colour, preferring the XML attribute over the shareAppImageFillColor
 * resource. OnSizeChanged stores the size used when drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class FriendsView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Holds a resource id first; Init overwrites it with the ARGB colour that is actually
        /// drawn.
        /// </summary>
        private int _fillColor = Resource.Color.shareAppImageFillColor;

        public FriendsView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public FriendsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public FriendsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // A 120x80 view yields RectF(0, 0, 120, 80); before layout both sizes are 0.
            AppStyle.DrawFriends(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.FriendsView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.FriendsView_fillColor, (int)Context.Resources.GetColor(_fillColor));
            // Recycled once the single colour is read.
            a.Recycle();
        }
    }
}
