/*
 * A custom view that fills a header-shaped polygon across its full width, with a pointer tab
 * hanging from the middle of its bottom edge. OnSizeChanged stores the size, and OnDraw builds the
 * path from it on every draw. The fill colour comes from the fillColor attribute, or else from a
 * colour resource.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class TopView : View
    {
        private int _width;
        private int _height;

        /// <summary>
        /// Starts as a resource ID. Init replaces it with an ARGB colour value.
        /// </summary>
        private int _fillColor = Resource.Color.loginIconFillColor;

        public TopView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public TopView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public TopView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            var paint = new Paint();

            // The path's flat bottom edge sits 45 px above the view's bottom, with an 80 px wide
            // triangle whose tip touches the bottom at the centre. For example, at 400 by 200 px
            // the edge is at y=155, the triangle runs from x=160 to x=240, and the tip is at (200,
            // 200).
            var path = new Path();
            path.Reset();
            path.MoveTo(0, 0);
            path.LineTo(_width, 0);
            path.LineTo(_width, _height - 45);
            path.LineTo(_width / 2f + 40, _height - 45);
            path.LineTo(_width / 2f, _height);
            path.LineTo(_width / 2f - 40, _height - 45);
            path.LineTo(0, _height - 45);
            path.Close();

            // FILL
            paint.Reset();
            // Anti-aliasing smooths the slanted edges of the triangle.
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = new Color(_fillColor);

            canvas.DrawPath(path, paint);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TopView, defStyle, 0);
            _fillColor = a.GetColor(Resource.Styleable.TopView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());

            a.Recycle();
        }
    }
}
