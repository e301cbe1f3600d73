/*
 * Draws the privacy policy icon with AppStyle.DrawPrivacyPolicyIcon across the view, in a fill
 * colour and an inner fill colour. Init resolves both colour resources to ARGB values, then
 * applies any XML attribute values. OnSizeChanged stores the dimensions that OnDraw uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class PrivacyPolicyIconView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Stays a resource id until the first two lines of Init turn it into a colour.
        /// </summary>
        private int _fillColor = Resource.Color.iconFillColor;
        private int _innerFillColor = Resource.Color.iconInnerFillColor;

        public PrivacyPolicyIconView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public PrivacyPolicyIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public PrivacyPolicyIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // Draws into the full stored size, which is 0x0 until layout assigns one.
            AppStyle.DrawPrivacyPolicyIcon(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _fillColor, _innerFillColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            _fillColor = Context.Resources.GetColor(_fillColor);
            _innerFillColor = Context.Resources.GetColor(_innerFillColor);
            // defStyle comes from the three-argument constructor and is 0 otherwise; defStyleRes
            // is fixed at 0.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.PrivacyPolicyIconView, defStyle, 0);
            _fillColor = (int)a.GetColor(Resource.Styleable.PrivacyPolicyIconView_fillColor, _fillColor);
            _innerFillColor = (int)a.GetColor(Resource.Styleable.PrivacyPolicyIconView_innerFillColor, _innerFillColor);
            // Recycled after the final read.
            a.Recycle();
        }
    }
}
