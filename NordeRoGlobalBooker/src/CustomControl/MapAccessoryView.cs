/*
 * Draws AppStyle.DrawMapAccessory's picture over the full view. Unlike the other views here, it
 * has no colour fields and no Init, so the constructors only pass their arguments on to View.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class MapAccessoryView : View
	{
		int _width;
		int _height;

		public MapAccessoryView(Context context) : base(context) { }
		public MapAccessoryView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MapAccessoryView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		/// <summary>
		/// The stored size sets the rectangle that OnDraw hands to AppStyle.
		/// </summary>
		protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
		{
			_width = width;
			_height = height;
			base.OnSizeChanged(width, height, oldWidth, oldHeight);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			AppStyle.DrawMapAccessory(canvas,
																new RectF(0, 0, _width, _height),
																AppStyle.ResizingBehavior.AspectFill);
		}
	}
}
