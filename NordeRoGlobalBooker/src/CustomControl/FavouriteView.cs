/*
 * Draws the favourite-location icon through AppStyle.DrawFavouriteLocation with a fill colour and
 * an inner fill colour. Init settles both colours once, at construction. OnSizeChanged records the
 * size that OnDraw turns into a RectF starting at the origin.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class FavouriteView : View
	{
		/// <summary>
		/// Zero until the first OnSizeChanged call.
		/// </summary>
		int _width;
		int _height;
		/// <summary>
		/// Defaults are colour resource ids, resolved to ARGB values unless styled attributes replace them.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public FavouriteView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public FavouriteView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public FavouriteView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

			AppStyle.DrawFavouriteLocation(canvas,
																new RectF(0, 0, _width, _height),
																AppStyle.ResizingBehavior.AspectFill,
																_fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.FavouriteView, defStyle, 0);
			// The explicit int cast turns the resolved Android Color into its packed ARGB int so
			// it can be used as the fallback. When no attribute is set, that resource colour is
			// what gets drawn.
			_fillColor = a.GetColor(Resource.Styleable.FavouriteView_fillColor, (int)Context.Resources.GetColor(_fillColor));
			_innerFillColor = a.GetColor(Resource.Styleable.FavouriteView_innerFillColor, (int)Context.Resources.GetColor(_innerFillColor));
			a.Recycle();
		}
	}
}
