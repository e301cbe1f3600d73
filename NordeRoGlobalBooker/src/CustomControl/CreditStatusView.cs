/*
 * Draws the credit-status icon through AppStyle.DrawCreditStatusIcon in two colours over the full
 * view. The constructors call Init to set the colours. OnSizeChanged keeps the size that OnDraw
 * needs, so the drawing follows each resize.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class CreditStatusView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// Both defaults are resource ids, resolved to colours in Init when no XML attribute
		/// sets them.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public CreditStatusView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public CreditStatusView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public CreditStatusView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(attrs, defStyleAttr);
		}

		protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
		{
			_width = width;
			_height = height;
			base.OnSizeChanged(width, height, oldWidth, oldHeight);
		}

		/// <summary>
		/// A new RectF is allocated on every draw. The fill colours come from the fields set in
		/// Init.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			AppStyle.DrawCreditStatusIcon(canvas,
																new RectF(0, 0, _width, _height),
																AppStyle.ResizingBehavior.AspectFill,
																_fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.CreditStatusView, defStyle, 0);
			// The resource colour is only the fallback. A fillColor or innerFillColor attribute
			// from XML or the given style takes precedence.
			_fillColor = a.GetColor(Resource.Styleable.CreditStatusView_fillColor, Context.Resources.GetColor(_fillColor));
			_innerFillColor = a.GetColor(Resource.Styleable.CreditStatusView_innerFillColor, Context.Resources.GetColor(_innerFillColor));
			a.Recycle();
		}
	}
}
