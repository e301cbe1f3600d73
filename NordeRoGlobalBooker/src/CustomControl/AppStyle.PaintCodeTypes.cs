using System;
using System.Linq;
using Android.Graphics;
using Android.Text;

namespace NordeRo.GlobalBooker.CustomControl
{
	public partial class AppStyle
	{
	   /// <summary>
	   /// Chooses how a drawing's fixed design frame is mapped onto the rectangle a view supplies
	   /// at draw time.
	   /// </summary>
	   public enum ResizingBehavior
		{
			AspectFit, /// The content is proportionally resized to fit into the target rectangle.
			AspectFill, /// The content is proportionally resized to completely fill the target rectangle.
			Stretch, /// The content is stretched to match the entire target rectangle.
			Center, /// The content is centered in the target rectangle, but it is NOT resized.
		}
		/// <summary>
		/// Shared scratch objects for one icon, reused on every draw so OnDraw allocates nothing;
		/// the 300 by 300 frame is the design space the paths are laid out in.
		/// </summary>
		internal static class CacheForHomeLocation
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0.0f, 0.0f, 300.0f, 300.0f);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
		}

		/// <summary>
		/// Per-icon statics like these are shared by every view instance, so drawing must stay on
		/// the UI thread.
		/// </summary>
		internal static class CacheForFavouriteLocation
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0.0f, 0.0f, 300.0f, 300.0f);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF Oval2Rect = new RectF();
			internal static Path Oval2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
		}

		internal static class CacheForCameraIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0.0f, 0.0f, 300.0f, 300.0f);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForCardIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0.0f, 0.0f, 300.0f, 300.0f);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForDeleteIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0.0f, 0.0f, 300.0f, 300.0f);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
			internal static RectF Rectangle2Rect = new RectF();
			internal static Path Rectangle2Path = new Path();
			internal static RectF Rectangle3Rect = new RectF();
			internal static Path Rectangle3Path = new Path();
		}
	}

	/// <summary>
	/// PaintCode gradient class wrapper to replicate gradient functionality from ios PaintCode.
	/// </summary>
	public class PaintCodeGradient
	{
		#region Properties

		int[] Colors;
		float[] Positions;

		#endregion

		#region Constructor

		/// <summary>
		/// With null positions the colours are spread evenly, e.g. three colours give 0, 0.5 and 1.
		/// A single colour divides zero by zero and yields a NaN position.
		/// </summary>
		public PaintCodeGradient(int[] colors, float[] positions)
		{
			if (positions == null)
			{
				int len = colors.Length;
				positions = new float[len];
				for (int i = 0; i < len; i++)
				{
					positions[i] = (float)i / (float)(len - 1);
				}
			}
			Colors = colors;
			Positions = positions;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates a linear gradient.
		/// </summary>
		public LinearGradient LinearGradient(float x0, float y0, float x1, float y1)
		{
			return new LinearGradient(x0, y0, x1, y1, Colors, Positions, Shader.TileMode.Clamp);
		}

		/// <summary>
		/// Creates a radial gradient.
		/// </summary>
		/// <returns>The radial gradient.</returns>
		/// <param name="startX">X coordinate for the start.</param>
		/// <param name="startY">Y coordinate for the start.</param>
		/// <param name="startRadius">Radius for the start.</param>
		/// <param name="endX">X coordinate for the end.</param>
		/// <param name="endY">Y coordinate for the end.</param>
		/// <param name="endRadius">End radius.</param>
		public RadialGradient RadialGradient(float startX, float startY, float startRadius, float endX, float endY, float endRadius)
		{
			// Android radial gradients take one centre and one radius, so the start radius is
			// folded into the stop positions as a fraction of the larger radius.
			int len = Colors.Length;
			var positions = new float[len];

			// A shrinking gradient is drawn from the end circle outward: colours are reversed and
			// stops mirrored. With startRadius 100 and endRadius 50, scale is 0.5, so a stop at 0
			// moves to 1 and a stop at 1 moves to 0.5.
			if (startRadius > endRadius)
			{
				float scale = endRadius / startRadius;
				var colors = new int[len];
				var reverseOffset = len - 1;
				for (int i = 0; i < len; i++)
				{
					colors[i] = Colors[reverseOffset - i];
					positions[i] = (1f - Positions[reverseOffset - i]) * (1f - scale) + scale;
				}

				return new RadialGradient(endX, endY, startRadius, colors, positions, Shader.TileMode.Clamp);
			}
			// With startRadius 20 and endRadius 80 the ratio is 0.25, so stops 0 and 1 become 0.25
			// and 1; everything inside the start circle shows the first colour through Clamp. An
			// endRadius of zero divides by zero here.
			float inverseScale = startRadius / endRadius;
			for (int i = 0; i < len; i++)
			{
				positions[i] = Positions[i] * (1 - inverseScale) + inverseScale;
			}

			return new RadialGradient(startX, startY, endRadius, Colors, positions, Shader.TileMode.Clamp);
		}

		/// <summary>
		/// Determines whether the specified gradient is equal to the current gradient.
		/// </summary>
		/// <returns>true if the specified gradient is equal to the current gradient; otherwise false..</returns>
		/// <param name="obj">Object.</param>
		public override bool Equals(object obj)
		{
			// Two gradients match only when both colour and stop arrays match element by element,
			// which lets the shader caches skip rebuilding for an equal gradient held in another
			// instance.
			if (!(obj is PaintCodeGradient))
				return false;

			PaintCodeGradient g = (PaintCodeGradient)obj;
			return Enumerable.SequenceEqual(Colors, g.Colors) && Enumerable.SequenceEqual(Positions, g.Positions);
		}

		#endregion
	}

	/// <summary>
	/// PaintCode gradient class that supports caching of the LinearGradient instances and copying the same shader between different gradients.
	/// </summary>
	public class PaintCodeLinearGradient
	{
		LinearGradient Shader;
		PaintCodeGradient PaintCodeGradient;
		float X0;
		float Y0;
		float X1;
		float Y1;

		/// <summary>
		/// Returns the cached shader while the gradient and all four coordinates are unchanged, and
		/// builds a new one otherwise. A null gradient argument throws once a shader has been
		/// cached.
		/// </summary>
		internal LinearGradient Get(PaintCodeGradient paintCodeGradient, float x0, float y0, float x1, float y1)
		{
			if (Shader == null || X0 != x0 || Y0 != y0 || X1 != x1 || Y1 != y1 || !PaintCodeGradient.Equals(paintCodeGradient))
			{
				X0 = x0;
				Y0 = y0;
				X1 = x1;
				Y1 = y1;
				PaintCodeGradient = paintCodeGradient;

				Shader = paintCodeGradient.LinearGradient(x0, y0, x1, y1);
			}

			return Shader;
		}
	}

	/// <summary>
	/// PaintCode static layout class that supports caching of the StaticLayout instances.
	/// </summary>
	class PaintCodeStaticLayout
	{
		StaticLayout Layout;
		int Width;
		Layout.Alignment Alignment;
		string Source;
		TextPaint Paint;

		/// <summary>
		/// Rebuilds the layout only when width, alignment, text or paint differ from the last call.
		/// A null source throws once a layout has been cached.
		/// </summary>
		internal StaticLayout Get(int width, Layout.Alignment alignment, string source, TextPaint paint)
		{
			if (Layout == null || Width != width || Alignment != alignment || !Source.Equals(source) || !Paint.Equals(paint))
			{
				Width = width;
				Alignment = alignment;
				Source = source;
				Paint = paint;
				// Line spacing multiplier 1 and extra 0 keep the font's own line height; false
				// leaves out extra font padding.
				Layout = new StaticLayout(source, paint, width, alignment, 1, 0, false);
			}

			return Layout;
		}
	}

	/// <summary>
	/// Lets a colour be passed either as an Android Color or as a packed ARGB int and converted
	/// either way without casts at each call site.
	/// </summary>
	struct ColorWrapper
	{
		Android.Graphics.Color _color;

		public ColorWrapper(Android.Graphics.Color color)
		{
			_color = color;
		}

		public static implicit operator ColorWrapper(Android.Graphics.Color color)
		{
			return new ColorWrapper(color);
		}

		public static implicit operator ColorWrapper(int color)
		{
			return new ColorWrapper(new Android.Graphics.Color(color));
		}

		public static implicit operator Android.Graphics.Color(ColorWrapper wrapper)
		{
			return wrapper._color;
		}

		public static implicit operator int(ColorWrapper wrapper)
		{
			return wrapper._color;
		}
	}
}
