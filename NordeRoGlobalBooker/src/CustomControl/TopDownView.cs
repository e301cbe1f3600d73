/*
 * Draws one filled triangle pointing down from the centre of the view's top edge. It uses the same
 * 80 by 45 px coordinates as the notch BottomView leaves in its top edge. Only the width is
 * stored, because the triangle does not depend on the height.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class TopDownView : View
    {
        int _width;
        int _fillColor = Resource.Color.loginIconFillColor;

        public TopDownView(Context context) : base(context)
        {
            Init(null, 0);
        }
        public TopDownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }
        public TopDownView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            _width = width;
            base.OnSizeChanged(width, height, oldWidth, oldHeight);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var p = new Paint();
            var path = new Path();
            path.Reset();
            // For a 400 px width the vertices are (160,0), (240,0) and (200,45). On a view shorter
            // than 45 px, the tip is cut off.
            path.MoveTo(_width / 2f - 40, 0);
            path.LineTo(_width / 2f + 40, 0);
            path.LineTo(_width / 2f, 45);
            path.Close();
            p.Reset();
            p.Flags = PaintFlags.AntiAlias;
            p.SetStyle(Paint.Style.Fill);
            p.Color = (ColorWrapper)_fillColor;
            canvas.DrawPath(path, p);
        }

        private void Init(IAttributeSet attrs, int defStyle)
        {
            // Load attributes
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TopView, defStyle, 0);
            // Reads the fillColor attribute from the TopView styleable, with the resource colour
            // as the fallback.
            _fillColor = a.GetColor(Resource.Styleable.TopView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
            a.Recycle();
        }
    }
}
