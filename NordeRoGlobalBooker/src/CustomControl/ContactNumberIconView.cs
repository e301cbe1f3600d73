/*
 * Draws the contact-number icon through AppStyle.DrawContactNumber, filling the whole view with
 * two colours. Init first turns both resource-id defaults into ARGB values, then lets XML
 * attributes override them. OnSizeChanged stores the size used for the drawing rectangle.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
	public class ContactNumberIconView : View
	{
		int _width;
		int _height;
		/// <summary>
		/// The defaults are colour resource ids, resolved to ARGB values in Init before XML
		/// attributes may replace them.
		/// </summary>
		int _fillColor = Resource.Color.iconFillColor;
		int _innerFillColor = Resource.Color.iconInnerFillColor;   

		public ContactNumberIconView(Context context) : base(context)
		{
			Init(null, 0);
		}
		public ContactNumberIconView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs, 0);
		}
		public ContactNumberIconView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

			AppStyle.DrawContactNumber(canvas,
																new RectF(0, 0, _width, _height),
																AppStyle.ResizingBehavior.AspectFill,
																_fillColor, _innerFillColor);
		}

		private void Init(IAttributeSet attrs, int defStyle)
		{
			// The ids must be resolved before the attributes are read, because GetColor below
			// falls back to whatever these fields hold at that point. A raw id left here would be
			// drawn as if its number were a colour.
			_fillColor = Context.Resources.GetColor(_fillColor).ToArgb();
			_innerFillColor = Context.Resources.GetColor(_innerFillColor).ToArgb();
			// Load attributes
			var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ContactNumberIconView, defStyle, 0);
			_fillColor = a.GetColor(Resource.Styleable.ContactNumberIconView_fillColor, _fillColor);
			_innerFillColor = a.GetColor(Resource.Styleable.ContactNumberIconView_innerFillColor, _innerFillColor);
			// Recycle hands the TypedArray back, so it must not be read after this line.
			a.Recycle();
		}
	}
}
