/*
 * Paints AppStyle.DrawDownArrowCanvas's drawing over the whole view in one colour. Init resolves
 * the resource default and lets a fillColor attribute replace it. SetFillColor can change the
 * colour later, and OnSizeChanged supplies the size.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class DownArrowView : View
	{
        int _width;
		int _height;
		/// <summary>
		/// Resource id until Init resolves it to a colour or a fillColor attribute overrides it.
		/// </summary>
		int _fillColor = Resource.Color.homeScreenDownArrowColor;

		public DownArrowView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public DownArrowView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public DownArrowView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(attrs, defStyleAttr);
		}

		public void SetFillColor(int color)
		{
			_fillColor = color;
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

			AppStyle.DrawDownArrowCanvas(canvas,
															  new RectF(0, 0, _width, _height),
															  AppStyle.ResizingBehavior.AspectFill,
															  _fillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.DownArrowView, defStyle, 0);
			// Resolving the colour before reading the attribute makes the ARGB value the fallback.
			// This works even though the array was obtained first, because obtaining it does not
			// read this field.
			_fillColor = Context.Resources.GetColor(_fillColor).ToArgb();
			_fillColor = a.GetColor(Resource.Styleable.DownArrowView_fillColor, _fillColor);
			a.Recycle();
		}
	}
}
