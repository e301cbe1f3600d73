/*
 * Draws a user location pin with AppStyle.DrawUserLocation, painted with a three-stop gradient.
 * The gradient is built on every draw from colour strings in the app resources. Init reads a
 * fillColor attribute into _fillColor, and OnSizeChanged stores the size that OnDraw turns into
 * the drawing rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class LocationPinView : View
    {
        private int _width;
        private int _height;
        private int _fillColor = Android.Resource.Color.DarkerGray;

        public LocationPinView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public LocationPinView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public LocationPinView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Each string resource is parsed on every draw, and Color.ParseColor throws if a
            // string is not a colour format it accepts, such as #RRGGBB or #AARRGGBB.
            int[] paintCodeColors = { Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorOne)),
            				   Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorTwo)),
            				   Color.ParseColor(Resources.GetString(Resource.String.locationPinOuterFillColorThree))};

            // Stop positions pair with the colours by index: the first colour sits at 0, the
            // second at 0.38 and the third at 1, so both arrays hold three entries.
            float[] paintCodeLocations = new float[] { 0.0f, 0.38f, 1.0f };

            AppStyle.DrawUserLocation(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, new PaintCodeGradient(paintCodeColors, paintCodeLocations));
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LocationPinView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.LocationPinView_fillColor, _fillColor);
            a.Recycle();
        }
    }
}
