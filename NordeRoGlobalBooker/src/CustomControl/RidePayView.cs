/*
 * Draws the ride-pay menu icon through AppStyle.DrawRidePayMenuIcon in one colour that fills the
 * view. Init takes the colour from the RidePayView fillColor attribute or from a resource default.
 * OnSizeChanged stores the size.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class RidePayView : View
	{
		int _width;
		int _height;
		int _fillColor = Resource.Color.shareAppImageFillColor;

		public RidePayView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public RidePayView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public RidePayView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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
		/// The cached size is read again on each draw, so resizes show up without extra work.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			AppStyle.DrawRidePayMenuIcon(canvas,
														   new RectF(0, 0, _width, _height),
														   AppStyle.ResizingBehavior.AspectFill,
														   _fillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.RidePayView, defStyle, 0);
			// The Color returned by Resources.GetColor converts implicitly to the int fallback.
			// The attribute, when present, takes precedence.
			_fillColor = a.GetColor(Resource.Styleable.RidePayView_fillColor, Context.Resources.GetColor(_fillColor));
			a.Recycle();
		}
	}
}
