/*
 * Fills the view with one colour, leaving a V-shaped notch in the middle of its top edge, and
 * builds this shape directly as a Path in OnDraw. Init takes the colour from the fillColor
 * attribute or from a resource default. OnSizeChanged stores the size that the path is built from.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class BottomView : View
	{
		int _width;
		int _height;
		int _fillColor = Resource.Color.loginIconFillColor;

        public BottomView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public BottomView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public BottomView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

            SetBackgroundColor(Android.Graphics.Color.Transparent);  

            var p = new Paint();
            var path = new Path();
            path.Reset();
            path.MoveTo(0, 0);
            // The notch is 80 px wide and dips 45 px at the centre. For a 400 px width the path
            // runs through (160,0), (200,45) and (240,0), so that triangle above the fill stays
            // unpainted.
            path.LineTo(_width / 2f - 40, 0);
            path.LineTo(_width / 2f, 45);
            path.LineTo(_width / 2f + 40, 0);
            path.LineTo(_width, 0);
            path.LineTo(_width, _height);
            path.LineTo(0, _height);
            path.Close();
            p.Reset();
            p.Flags = PaintFlags.AntiAlias;
            p.SetStyle(Paint.Style.Fill);
            // The int converts implicitly to ColorWrapper, and the ColorWrapper then converts
            // implicitly to the Android Color the Paint needs.
            p.Color = (ColorWrapper)_fillColor;
            canvas.DrawPath(path, p);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.BottomView, defStyle, 0);
			_fillColor = a.GetColor(Resource.Styleable.BottomView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
			a.Recycle();
		}
	}
}
