/*
 * Paints AppStyle.DrawCircleView's drawing over the whole view in one colour. That colour comes
 * from the fillColor attribute, from a resource default, or from SetFillColor.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class CircleView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// A resource id default, resolved to a colour value in Init when no fillColor attribute is given.
		/// </summary>
		int _fillColor = Resource.Color.shareAppImageFillColor;

		public CircleView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public CircleView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public CircleView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(attrs, defStyleAttr);
		}

		/// <summary>
		/// Expects an ARGB colour value, not a resource id. Nothing here redraws the view, so the
		/// new colour shows at the next OnDraw.
		/// </summary>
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

			// The rectangle is rebuilt on each draw from the size cached in OnSizeChanged.
			AppStyle.DrawCircleView(canvas,
															 new RectF(0, 0, _width, _height),
															 AppStyle.ResizingBehavior.AspectFill,
															 _fillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.CircleView, defStyle, 0);
			// The resource id is resolved to ARGB to serve as the fallback when the styled
			// attribute is absent.
			_fillColor = a.GetColor(Resource.Styleable.CircleView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
			a.Recycle();
		}
	}
}
