/*
 * Draws the work-location icon through AppStyle.DrawWorkLocation with a fill colour and an inner
 * fill colour across the view. Init decides both colours at construction, from the
 * WorkFavouriteView styleable or from resource defaults. OnSizeChanged stores the size for
 * OnDraw's rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class WorkFavouriteView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// Colour resource ids as defaults, resolved to ARGB values unless styled attributes supply them.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public WorkFavouriteView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public WorkFavouriteView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public WorkFavouriteView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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
		/// The rectangle spans the whole view from its origin and ignores padding.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			AppStyle.DrawWorkLocation(canvas,
															   new RectF(0, 0, _width, _height),
															   AppStyle.ResizingBehavior.AspectFill,
															   _fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.WorkFavouriteView, defStyle, 0);
			// The cast unpacks the resolved Color into an ARGB int for the fallback. Without a
			// fillColor attribute, the resource colour is drawn.
			_fillColor = a.GetColor(Resource.Styleable.WorkFavouriteView_fillColor, (int)Context.Resources.GetColor(_fillColor));
			_innerFillColor = a.GetColor(Resource.Styleable.WorkFavouriteView_innerFillColor, (int)Context.Resources.GetColor(_innerFillColor));
			a.Recycle();
		}
	}
}
