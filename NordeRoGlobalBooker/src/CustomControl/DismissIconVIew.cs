/*
 * Draws the dismiss icon with AppStyle.DrawDismissIcon across the view in a single colour. The
 * colour comes from the fillColor attribute of the DismissView styleable, from a resource default,
 * or from SetFillColor.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class DismissIconView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// Resource id default, resolved to a colour when the XML sets no fillColor.
		/// </summary>
		int _fillColor = Resource.Color.homeScreenDismissIconColor;

		public DismissIconView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public DismissIconView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public DismissIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(attrs, defStyleAttr);
		}

		/// <summary>
		/// Takes an ARGB value. The field is only read in OnDraw, so the change appears on the next
		/// redraw.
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

			AppStyle.DrawDismissIcon(canvas,
															  new RectF(0, 0, _width, _height),
															  AppStyle.ResizingBehavior.AspectFill,
															  _fillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.DismissView, defStyle, 0);
			// The styleable read here is DismissView, not DismissIconView, so layout attributes
			// must use that group's names.
			_fillColor = a.GetColor(Resource.Styleable.DismissView_fillColor, Context.Resources.GetColor(_fillColor).ToArgb());
			a.Recycle();
		}
	}
}
