/*
 * Draws the graphic from AppStyle.DrawOrView using a view colour and a text colour. Init resolves
 * both, with XML attributes overriding the loggedFacebookIconButton colour resources.
 * OnSizeChanged stores the size that OnDraw uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class OrView : View
    {
        private int _width;
        private int _height;
        /// <summary>
        /// The defaults reuse FacebookLoginIconView's colour resources, so the two views match
        /// unless an attribute differs.
        /// </summary>
        private int _textColor = Resource.Color.loggedFacebookIconButtonTextColor;
        private int _viewColor = Resource.Color.loggedFacebookIconButtonColor;

        public OrView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public OrView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public OrView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            // The view colour is passed before the text colour, the reverse of the field order and
            // of FacebookLoginIconView's call.
            AppStyle.DrawOrView(canvas, new RectF(0, 0, _width, _height), AppStyle.ResizingBehavior.AspectFill, _viewColor, _textColor);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Reads the OrView styleable. Each attribute falls back to the colour resource its field names.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.OrView, defStyle, 0);
            _textColor = (int)a.GetColor(Resource.Styleable.OrView_textColor, (int)Context.Resources.GetColor(_textColor));
            _viewColor = (int)a.GetColor(Resource.Styleable.OrView_viewColor, (int)Context.Resources.GetColor(_viewColor));
            // Recycled after both reads; the TypedArray must not be touched afterwards.
            a.Recycle();
        }
    }
}
