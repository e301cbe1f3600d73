/*
 * Draws the booking-settings icon by giving AppStyle.DrawBookingsSettingsIcon a rectangle that
 * covers the whole view, plus two fill colours. Every constructor runs Init, which turns the
 * colour fields from resource ids into colours or takes the XML values instead. OnSizeChanged
 * records the size that OnDraw then uses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class BookingSettingsView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// Resource id defaults, resolved to ARGB values in Init or replaced by XML attributes when present.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public BookingSettingsView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public BookingSettingsView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public BookingSettingsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(attrs, defStyleAttr);
		}

		/// <summary>
		/// These values are cached because OnDraw builds its target rectangle from them. Both stay
		/// zero until the first size change.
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

			// AspectFill keeps the icon's proportions while it covers the whole rectangle.
			AppStyle.DrawBookingsSettingsIcon(canvas,
															   new RectF(0, 0, _width, _height),
															   AppStyle.ResizingBehavior.AspectFill,
															   _fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.BookingSettingsView, defStyle, 0);
			// GetColor returns the fallback, here the resolved resource colour, when the attribute
			// is absent. Recycle must come after both reads.
			_fillColor = a.GetColor(Resource.Styleable.BookingSettingsView_fillColor, Context.Resources.GetColor(_fillColor));
			_innerFillColor = a.GetColor(Resource.Styleable.BookingSettingsView_innerFillColor, Context.Resources.GetColor(_innerFillColor));
			a.Recycle();
		}
	}
}
