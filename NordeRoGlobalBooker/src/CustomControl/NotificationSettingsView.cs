/*
 * Draws the notification-settings icon with AppStyle.DrawNotificationsSettingsIcon, using a fill
 * colour and an inner fill colour over the whole view. Init runs in every constructor and fixes
 * both colours before any draw. OnSizeChanged keeps the dimensions OnDraw needs.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class NotificationSettingsView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// This starts as a resource id and is resolved to an ARGB colour in Init; the styled
		/// attribute overrides it when set.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public NotificationSettingsView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public NotificationSettingsView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public NotificationSettingsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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
		/// The rectangle always starts at 0,0 in view coordinates, so padding is not applied.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			AppStyle.DrawNotificationsSettingsIcon(canvas,
																new RectF(0, 0, _width, _height),
																AppStyle.ResizingBehavior.AspectFill,
																_fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Converting the ids to ARGB first matters, because the GetColor calls below use these
			// fields as their fallbacks. An unset attribute therefore yields the resource colour.
			_fillColor = Context.Resources.GetColor(_fillColor).ToArgb();
			_innerFillColor = Context.Resources.GetColor(_innerFillColor).ToArgb();
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.NotificationSettingsView, defStyle, 0);
			_fillColor = a.GetColor(Resource.Styleable.NotificationSettingsView_fillColor, _fillColor);
			_innerFillColor = a.GetColor(Resource.Styleable.NotificationSettingsView_innerFillColor, _innerFillColor);
			a.Recycle();
		}
	}
}
