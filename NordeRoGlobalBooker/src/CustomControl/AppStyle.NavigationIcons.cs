/*
 * Draws single-colour navigation menu icons onto an Android Canvas from fixed vector outlines laid
 * out in a 300 by 300 design space. Each full overload saves the canvas and passes the resizing
 * behaviour, the icon's original frame, the caller's target frame and a cached rectangle to
 * ResizingBehaviorApply. It then translates to that rectangle's top-left corner, scales by its
 * size over 300, rebuilds a cached Path, fills it with a reset cached Paint in the given colour,
 * and restores the canvas. The short overloads forward to a full overload with a 300 by 300 frame
 * at the origin and AspectFit. The Paint, Path and rectangle objects are static cache members
 * reused on every call, so each call rebuilds them from scratch.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace NordeRo.GlobalBooker.CustomControl
{
	public partial class AppStyle
	{

		#region Canvas Drawings

		/// <summary>
		/// Fills the promo code icon into targetFrame. The outline is built as three closed
		/// subpaths in one Path and filled with a single DrawPath call. menuIconColor is a packed
		/// ARGB int, so its top byte is the alpha: 0xFFFF0000 fills opaque red, while 0x00FF0000
		/// draws nothing visible.
		/// </summary>
		public static void DrawPromocodeMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
		{
			//// General Declarations
			var paint = CacheForPromocodeMenuIcon.Paint;
			// Save pushes the current matrix so the Translate and Scale below affect only this
			// icon. Without the matching Restore at the end, every later drawing on this canvas
			// would stay shifted and scaled.
			canvas.Save();
            RectF resizedFrame = CacheForPromocodeMenuIcon.ResizedFrame;
            // The cached ResizedFrame is passed in here and read on the next two lines. Its left,
            // top, width and height are the only inputs that place and size the icon.
            AppStyle.ResizingBehaviorApply(resizing, CacheForPromocodeMenuIcon.OriginalFrame, targetFrame, resizedFrame);
			// Moves the design-space origin to the frame's top-left corner, so a path point at (0,
			// 0) lands exactly at (Left, Top).
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
            // Maps the 300-unit design space onto the frame. With a frame at Left 10, Top 20,
            // sized 48 by 48, the scale is 0.16, so the path point (300, 291.86) lands at (10 +
            // 48, 20 + 46.70) = (58, 66.70). A frame of zero width or height gives a zero scale,
            // and nothing visible is drawn.
            canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			// / Bezier Drawing
			var circleRect = CacheForPromocodeMenuIcon.BezierRect;
            circleRect.Set(0.0f, 8.14f, 300.0f, 291.86f);
            Path circlePath = CacheForPromocodeMenuIcon.BezierPath;
			// The Path is shared between calls. Without Reset, each call would append another copy
			// of the outline to the previous ones.
			circlePath.Reset();
			// First subpath: a closed outline made of short cubic segments joined by four straight
			// runs. It starts and ends at (192.09, 198.47).
			circlePath.MoveTo(192.09f, 198.47f);
			circlePath.CubicTo(189.05f, 201.15f, 185.4f, 203.34f, 181.11f, 204.95f);
			circlePath.CubicTo(176.84f, 206.57f, 172.11f, 207.63f, 166.92f, 208.04f);
			circlePath.LineTo(165.21f, 225.42f);
			circlePath.CubicTo(165.14f, 225.88f, 165.03f, 226.25f, 164.84f, 226.55f);
			circlePath.CubicTo(164.66f, 226.88f, 164.31f, 227.15f, 163.78f, 227.39f);
			circlePath.CubicTo(163.29f, 227.59f, 162.56f, 227.75f, 161.68f, 227.89f);
			circlePath.CubicTo(160.8f, 228.03f, 159.67f, 228.12f, 158.31f, 228.12f);
			circlePath.CubicTo(156.58f, 228.12f, 155.19f, 228.03f, 154.15f, 227.87f);
			circlePath.CubicTo(153.07f, 227.7f, 152.24f, 227.46f, 151.66f, 227.16f);
			circlePath.CubicTo(151.04f, 226.88f, 150.67f, 226.48f, 150.48f, 226f);
			circlePath.CubicTo(150.28f, 225.49f, 150.25f, 224.94f, 150.37f, 224.38f);
			circlePath.LineTo(152.06f, 207.89f);
			circlePath.CubicTo(149.73f, 207.58f, 147.53f, 207.15f, 145.48f, 206.6f);
			circlePath.CubicTo(143.42f, 206.11f, 141.55f, 205.55f, 139.89f, 204.91f);
			circlePath.CubicTo(138.21f, 204.29f, 136.75f, 203.66f, 135.53f, 203.02f);
			circlePath.CubicTo(134.33f, 202.35f, 133.39f, 201.72f, 132.78f, 201.1f);
			circlePath.CubicTo(132.14f, 200.46f, 131.7f, 199.56f, 131.42f, 198.35f);
			circlePath.CubicTo(131.15f, 197.11f, 131.03f, 195.31f, 131.03f, 192.95f);
			circlePath.CubicTo(131.03f, 191.09f, 131.08f, 189.59f, 131.19f, 188.39f);
			circlePath.CubicTo(131.29f, 187.19f, 131.47f, 186.29f, 131.75f, 185.64f);
			circlePath.CubicTo(132.03f, 185.0f, 132.37f, 184.55f, 132.78f, 184.3f);
			circlePath.CubicTo(133.18f, 184.07f, 133.66f, 183.93f, 134.19f, 183.93f);
			circlePath.CubicTo(134.89f, 183.93f, 135.92f, 184.33f, 137.28f, 185.15f);
			circlePath.CubicTo(138.63f, 185.96f, 140.36f, 186.86f, 142.46f, 187.83f);
			circlePath.CubicTo(144.58f, 188.8f, 147.14f, 189.7f, 150.14f, 190.49f);
			circlePath.CubicTo(153.16f, 191.32f, 156.69f, 191.71f, 160.75f, 191.71f);
			circlePath.CubicTo(167.08f, 191.71f, 171.78f, 190.55f, 174.86f, 188.18f);
			circlePath.CubicTo(177.95f, 185.85f, 179.51f, 182.71f, 179.51f, 178.81f);
			circlePath.CubicTo(179.51f, 176.22f, 178.83f, 174.08f, 177.53f, 172.39f);
			circlePath.CubicTo(176.21f, 170.71f, 174.42f, 169.26f, 172.2f, 167.97f);
			circlePath.CubicTo(169.98f, 166.69f, 167.49f, 165.54f, 164.68f, 164.55f);
			circlePath.CubicTo(161.89f, 163.56f, 159.03f, 162.49f, 156.12f, 161.36f);
			circlePath.CubicTo(153.19f, 160.23f, 150.33f, 158.9f, 147.55f, 157.37f);
			circlePath.CubicTo(144.76f, 155.85f, 142.27f, 153.98f, 140.03f, 151.76f);
			circlePath.CubicTo(137.82f, 149.55f, 136.06f, 146.85f, 134.72f, 143.69f);
			circlePath.CubicTo(133.39f, 140.51f, 132.72f, 136.67f, 132.72f, 132.19f);
			circlePath.CubicTo(132.72f, 128.14f, 133.43f, 124.44f, 134.75f, 121.12f);
			circlePath.CubicTo(136.13f, 117.79f, 138.07f, 114.87f, 140.59f, 112.38f);
			circlePath.CubicTo(143.15f, 109.9f, 146.28f, 107.88f, 149.98f, 106.33f);
			circlePath.CubicTo(153.69f, 104.8f, 157.91f, 103.76f, 162.62f, 103.22f);
			circlePath.LineTo(164.22f, 86.88f);
			circlePath.CubicTo(164.29f, 86.46f, 164.42f, 86.09f, 164.61f, 85.79f);
			circlePath.CubicTo(164.81f, 85.49f, 165.14f, 85.22f, 165.65f, 84.98f);
			circlePath.CubicTo(166.18f, 84.73f, 166.87f, 84.55f, 167.72f, 84.45f);
			circlePath.CubicTo(168.6f, 84.34f, 169.73f, 84.29f, 171.12f, 84.29f);
			circlePath.CubicTo(172.82f, 84.29f, 174.21f, 84.38f, 175.34f, 84.54f);
			circlePath.CubicTo(176.43f, 84.7f, 177.26f, 84.92f, 177.86f, 85.22f);
			circlePath.CubicTo(178.46f, 85.51f, 178.83f, 85.91f, 179.03f, 86.41f);
			circlePath.CubicTo(179.17f, 86.88f, 179.26f, 87.41f, 179.26f, 88.03f);
			circlePath.LineTo(177.63f, 103.38f);
			circlePath.CubicTo(179.15f, 103.58f, 180.74f, 103.88f, 182.42f, 104.25f);
			circlePath.CubicTo(184.09f, 104.64f, 185.66f, 105.08f, 187.13f, 105.61f);
			circlePath.CubicTo(188.59f, 106.12f, 189.92f, 106.67f, 191.12f, 107.23f);
			circlePath.CubicTo(192.3f, 107.8f, 193.13f, 108.31f, 193.61f, 108.77f);
			circlePath.CubicTo(194.05f, 109.23f, 194.42f, 109.68f, 194.65f, 110.16f);
			circlePath.CubicTo(194.89f, 110.62f, 195.09f, 111.18f, 195.21f, 111.86f);
			circlePath.CubicTo(195.35f, 112.53f, 195.44f, 113.34f, 195.49f, 114.29f);
			circlePath.CubicTo(195.55f, 115.23f, 195.56f, 116.34f, 195.56f, 117.57f);
			circlePath.CubicTo(195.56f, 119.25f, 195.55f, 120.64f, 195.46f, 121.72f);
			circlePath.CubicTo(195.39f, 122.8f, 195.21f, 123.63f, 195.02f, 124.21f);
			circlePath.CubicTo(194.79f, 124.77f, 194.56f, 125.14f, 194.28f, 125.34f);
			circlePath.CubicTo(193.99f, 125.53f, 193.68f, 125.62f, 193.29f, 125.62f);
			circlePath.CubicTo(192.6f, 125.62f, 191.58f, 125.27f, 190.2f, 124.58f);
			circlePath.CubicTo(188.86f, 123.87f, 187.2f, 123.11f, 185.22f, 122.3f);
			circlePath.CubicTo(183.25f, 121.49f, 180.97f, 120.71f, 178.43f, 120.01f);
			circlePath.CubicTo(175.83f, 119.32f, 173.01f, 118.97f, 169.92f, 118.97f);
			circlePath.CubicTo(167.1f, 118.97f, 164.68f, 119.23f, 162.71f, 119.78f);
			circlePath.CubicTo(160.69f, 120.31f, 159.07f, 121.07f, 157.83f, 122.04f);
			circlePath.CubicTo(156.58f, 123.03f, 155.65f, 124.19f, 155.06f, 125.53f);
			circlePath.CubicTo(154.46f, 126.89f, 154.16f, 128.39f, 154.16f, 130.01f);
			circlePath.CubicTo(154.16f, 132.56f, 154.85f, 134.69f, 156.19f, 136.42f);
			circlePath.CubicTo(157.55f, 138.15f, 159.33f, 139.63f, 161.61f, 140.89f);
			circlePath.CubicTo(163.83f, 142.14f, 166.39f, 143.27f, 169.23f, 144.29f);
			circlePath.CubicTo(172.09f, 145.33f, 174.97f, 146.41f, 177.92f, 147.54f);
			circlePath.CubicTo(180.88f, 148.69f, 183.78f, 150.01f, 186.62f, 151.49f);
			circlePath.CubicTo(189.46f, 152.97f, 191.96f, 154.81f, 194.21f, 157.02f);
			circlePath.CubicTo(196.41f, 159.2f, 198.21f, 161.85f, 199.55f, 164.97f);
			circlePath.CubicTo(200.89f, 168.08f, 201.58f, 171.84f, 201.58f, 176.22f);
			circlePath.CubicTo(201.58f, 180.86f, 200.77f, 185.07f, 199.11f, 188.8f);
			circlePath.CubicTo(197.47f, 192.54f, 195.12f, 195.77f, 192.09f, 198.47f);
			circlePath.Close();
			// Second subpath: four cubic quarter-arcs through (59.65, 98.97), (28.59, 67.91),
			// (59.65, 36.85) and (90.71, 67.91). Together they form a round outline of radius
			// about 31 units, centred at (59.65, 67.91).
			circlePath.MoveTo(59.65f, 98.97f);
			circlePath.CubicTo(42.49f, 98.97f, 28.59f, 85.07f, 28.59f, 67.91f);
			circlePath.CubicTo(28.59f, 50.76f, 42.49f, 36.85f, 59.65f, 36.85f);
			circlePath.CubicTo(76.8f, 36.85f, 90.71f, 50.76f, 90.71f, 67.91f);
			circlePath.CubicTo(90.71f, 85.07f, 76.8f, 98.97f, 59.65f, 98.97f);
			circlePath.Close();
			// Third subpath: a straight-edged polygon spanning the whole 0 to 300 width and 8.14
			// to 291.86 height. It encloses the two smaller outlines. Whether those show as holes
			// depends on the path's fill type and the winding of each subpath, and neither is set
			// in this method.
			circlePath.MoveTo(115.06f, 8.62f);
			circlePath.LineTo(115.06f, 8.58f);
			circlePath.LineTo(115.02f, 8.6f);
			circlePath.LineTo(114.49f, 8.14f);
			circlePath.LineTo(57.55f, 12.15f);
			circlePath.LineTo(0f, 15.71f);
			circlePath.LineTo(4.15f, 73.19f);
			circlePath.LineTo(8.08f, 130.49f);
			circlePath.LineTo(8.29f, 130.69f);
			circlePath.LineTo(193.59f, 291.86f);
			circlePath.LineTo(300f, 169.51f);
			circlePath.LineTo(115.06f, 8.62f);
			circlePath.Close();
			//// Color Fill
            paint.Reset();
            // Assigning Flags replaces every flag with AntiAlias alone, rather than adding to what
            // Reset left.
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			// Builds the colour from the raw int, alpha included, so the caller must supply the
			// alpha byte.
			paint.Color = new Android.Graphics.Color(menuIconColor);
			canvas.DrawPath(circlePath, paint);
			// Pops the state saved at the start. The caller's canvas matrix is the same after the
			// call as before it.
			canvas.Restore();
		}

		/// <summary>
		/// Draws the taxi icon at its design size: a 300 by 300 frame at the canvas origin, using
		/// AspectFit.
		/// </summary>
		public static void DrawBookATaxiMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
		{
			AppStyle.DrawBookATaxiMenuIcon(canvas, new RectF(0.0f, 0.0f, 300.0f, 300.0f), AppStyle.ResizingBehavior.AspectFit, menuIconColor);
		}

		/// <summary>
		/// Fills the taxi icon into targetFrame. It follows the same save, resize, translate,
		/// scale, rebuild, fill and restore sequence as the promo code icon, using its own cache
		/// holder.
		/// </summary>
		public static void DrawBookATaxiMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, AppStyle.ResizingBehavior resizing, int menuIconColor)
		{
			//// General Declarations
			var paint = CacheForBookATaxiMenuIcon.Paint;

            // Paired with the Restore at the end, so the Translate and Scale below do not leak to
            // the caller.
            canvas.Save();
            RectF resizedFrame = CacheForBookATaxiMenuIcon.ResizedFrame;
            AppStyle.ResizingBehaviorApply(resizing, CacheForBookATaxiMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(resizedFrame.Left, resizedFrame.Top);
            // The icon spans 65.24 to 234.74 vertically in design units. With AspectFit and a 300
            // by 300 frame, it therefore sits in the middle band of that frame.
            canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			// / Bezier Drawing
			var carBezierRect = CacheForBookATaxiMenuIcon.CarBezierRect;
            carBezierRect.Set(0.0f, 65.24f, 300.0f, 234.74f);
            var carBezierPath = CacheForBookATaxiMenuIcon.CarBezierPath;
			// Clears the reused path so that only this call's three subpaths are filled.
			carBezierPath.Reset();
			// First of two round outlines of radius 18.57 (236.26 minus 217.69), centred at
			// (217.69, 201.98).
			carBezierPath.MoveTo(217.69f, 220.55f);
			carBezierPath.CubicTo(207.45f, 220.55f, 199.12f, 212.22f, 199.12f, 201.98f);
			carBezierPath.CubicTo(199.12f, 191.74f, 207.45f, 183.41f, 217.69f, 183.41f);
			carBezierPath.CubicTo(227.93f, 183.41f, 236.26f, 191.74f, 236.26f, 201.98f);
			carBezierPath.CubicTo(236.26f, 212.22f, 227.93f, 220.55f, 217.69f, 220.55f);
			carBezierPath.Close();
			// Second round outline, the same size, centred at (89.35, 201.98). It is 128.34 units
			// to the left of the first.
			carBezierPath.MoveTo(89.35f, 220.55f);
			carBezierPath.CubicTo(79.11f, 220.55f, 70.78f, 212.22f, 70.78f, 201.98f);
			carBezierPath.CubicTo(70.78f, 191.74f, 79.11f, 183.41f, 89.35f, 183.41f);
			carBezierPath.CubicTo(99.59f, 183.41f, 107.92f, 191.74f, 107.92f, 201.98f);
			carBezierPath.CubicTo(107.92f, 212.22f, 99.59f, 220.55f, 89.35f, 220.55f);
			carBezierPath.Close();
			// Third subpath: the large body outline. Its straight bottom edge at y 203.75 bulges
			// down to 234.74 around each round outline.
			carBezierPath.MoveTo(286.94f, 133.24f);
			carBezierPath.CubicTo(280.62f, 127f, 266.14f, 123.64f, 246.39f, 119.58f);
			carBezierPath.CubicTo(243.09f, 118.91f, 239.22f, 118.11f, 236.68f, 117.5f);
			carBezierPath.CubicTo(234.69f, 112.98f, 231.18f, 103.95f, 228.68f, 97.54f);
			carBezierPath.CubicTo(220.37f, 76.22f, 219.02f, 73.23f, 216.64f, 70.85f);
			carBezierPath.CubicTo(213.64f, 67.85f, 211.65f, 65.86f, 155.09f, 65.3f);
			carBezierPath.CubicTo(97.89f, 64.78f, 95.02f, 67.57f, 91.74f, 70.85f);
			carBezierPath.CubicTo(88.61f, 73.98f, 85.12f, 80.65f, 75.54f, 100.47f);
			carBezierPath.CubicTo(72.66f, 106.4f, 68.91f, 114.15f, 66.94f, 117.7f);
			carBezierPath.CubicTo(64.25f, 118.56f, 59.27f, 119.84f, 55.1f, 120.92f);
			carBezierPath.CubicTo(24f, 128.97f, 9.31f, 134.2f, 4.44f, 143.87f);
			// Control points here lie slightly left of x 0. No clip is set in this method, so
			// geometry is not confined to the resized frame.
			carBezierPath.CubicTo(-1.81f, 156.31f, 0.14f, 185.72f, 0.88f, 194.44f);
			carBezierPath.CubicTo(1.33f, 199.71f, 5.74f, 203.75f, 11.02f, 203.75f);
			// Along y 203.75, the straight runs cover x 11.02 to 57.52, 121.19 to 186.3, and
			// 249.97 to 289.82. The two arches between them each drop 30.99 units below the line.
			carBezierPath.LineTo(57.52f, 203.75f);
			carBezierPath.CubicTo(57.99f, 220.91f, 72.07f, 234.74f, 89.35f, 234.74f);
			carBezierPath.CubicTo(106.63f, 234.74f, 120.71f, 220.91f, 121.19f, 203.75f);
			carBezierPath.LineTo(186.3f, 203.75f);
			carBezierPath.CubicTo(186.77f, 220.91f, 200.85f, 234.74f, 218.13f, 234.74f);
			carBezierPath.CubicTo(235.41f, 234.74f, 249.49f, 220.91f, 249.97f, 203.75f);
			carBezierPath.LineTo(289.82f, 203.75f);
			carBezierPath.CubicTo(292.62f, 203.75f, 295.3f, 202.59f, 297.22f, 200.56f);
			carBezierPath.CubicTo(299.14f, 198.52f, 300.14f, 195.78f, 299.98f, 192.99f);
			carBezierPath.CubicTo(298.67f, 170.32f, 295.34f, 141.57f, 286.94f, 133.24f);
			carBezierPath.Close();

			//// Color Fill
			paint.Reset();
            // Overwrites all paint flags with anti-aliasing only.
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(menuIconColor);
			// Fills all three subpaths in one call. How the round outlines combine with the body
			// depends on the path's fill type, which is not set here.
			canvas.DrawPath(carBezierPath, paint);
			canvas.Restore();
		}


		/// <summary>
		/// Default-frame overload: a 300 by 300 frame at the origin, using AspectFit.
		/// </summary>
		public static void DrawBookingMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
		{
			AppStyle.DrawBookingMenuIcon(canvas, new RectF(0.0f, 0.0f, 300.0f, 300.0f), AppStyle.ResizingBehavior.AspectFit, menuIconColor);
		}

		/// <summary>
		/// Fills the booking icon into targetFrame with the same save, resize, translate, scale,
		/// fill and restore sequence as the other icons.
		/// </summary>
		public static void DrawBookingMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, AppStyle.ResizingBehavior resizing, int menuIconColor)
		{
			//// General Declarations
			var paint = CacheForBookingMenuIcon.Paint;

            // Saves the matrix so that the Restore at the end undoes this method's Translate and
            // Scale.
            canvas.Save();
            RectF resizedFrame = CacheForBookingMenuIcon.ResizedFrame;
            AppStyle.ResizingBehaviorApply(resizing, CacheForBookingMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(resizedFrame.Left, resizedFrame.Top);
            // Horizontally the icon only spans design x 37.2 to 262.8. Even when the whole
            // 300-unit frame is used, about 37 units on each side stay empty.
            canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			// / Bezier Drawing
			var viewRect = CacheForBookingMenuIcon.ViewRect;
			viewRect.Set(37.2f, 0f, 262.8f, 300.0f);
			var viewPath = CacheForBookingMenuIcon.ViewPath;
			// Clears the reused path before rebuilding all seven of this icon's subpaths.
			viewPath.Reset();
			// Outer outline. It runs from x 37.2 to 262.8 and y 0 to 300, with a stepped cut-in at
			// the top right between x 187.6 to 262.8 and y 0 to 75.
			viewPath.MoveTo(236.95f, 56.25f);
			viewPath.LineTo(225.2f, 56.25f);
			viewPath.LineTo(213.45f, 56.25f);
			viewPath.CubicTo(209.56f, 56.25f, 206.4f, 52.57f, 206.4f, 48.05f);
			viewPath.LineTo(206.4f, 37.5f);
			viewPath.LineTo(206.4f, 26.95f);
			viewPath.CubicTo(206.4f, 12.09f, 194.8f, 0f, 180.55f, 0f);
			viewPath.LineTo(168.8f, 0f);
			viewPath.LineTo(63.05f, 0f);
			viewPath.CubicTo(48.79f, 0f, 37.2f, 12.09f, 37.2f, 26.95f);
			viewPath.LineTo(37.2f, 273.05f);
			viewPath.CubicTo(37.2f, 287.91f, 48.79f, 300f, 63.05f, 300f);
			viewPath.LineTo(236.95f, 300f);
			viewPath.CubicTo(251.2f, 300f, 262.8f, 287.91f, 262.8f, 273.05f);
			viewPath.LineTo(262.8f, 93.75f);
			viewPath.LineTo(262.8f, 83.2f);
			viewPath.CubicTo(262.8f, 68.33f, 251.2f, 56.25f, 236.95f, 56.25f);
			viewPath.Close();
			// Inner outline, inset by 18.8 units horizontally and 18.75 vertically. If it renders
			// as a hole, the outer and inner outlines together leave a band about 18.8 units wide.
			viewPath.MoveTo(244f, 273.05f);
			viewPath.CubicTo(244f, 277.57f, 240.83f, 281.25f, 236.95f, 281.25f);
			viewPath.LineTo(63.05f, 281.25f);
			viewPath.CubicTo(59.17f, 281.25f, 56f, 277.57f, 56f, 273.05f);
			viewPath.LineTo(56f, 26.95f);
			viewPath.CubicTo(56f, 22.43f, 59.17f, 18.75f, 63.05f, 18.75f);
			viewPath.LineTo(168.8f, 18.75f);
			viewPath.LineTo(180.55f, 18.75f);
			viewPath.CubicTo(184.43f, 18.75f, 187.6f, 22.43f, 187.6f, 26.95f);
			viewPath.LineTo(187.6f, 37.5f);
			viewPath.LineTo(187.6f, 48.05f);
			viewPath.CubicTo(187.6f, 62.91f, 199.19f, 75f, 213.45f, 75f);
			viewPath.LineTo(225.2f, 75f);
			viewPath.LineTo(236.95f, 75f);
			viewPath.CubicTo(240.83f, 75f, 244f, 78.68f, 244f, 83.2f);
			viewPath.LineTo(244f, 93.75f);
			viewPath.LineTo(244f, 273.05f);
			viewPath.Close();
			// Short rounded bar from x 74.8 to 168.8 and y 75 to 93.75, which is 18.75 units tall.
			viewPath.MoveTo(84.2f, 93.75f);
			viewPath.LineTo(159.4f, 93.75f);
			viewPath.CubicTo(164.6f, 93.75f, 168.8f, 89.56f, 168.8f, 84.38f);
			viewPath.CubicTo(168.8f, 79.19f, 164.6f, 75f, 159.4f, 75f);
			viewPath.LineTo(84.2f, 75f);
			viewPath.CubicTo(79f, 75f, 74.8f, 79.19f, 74.8f, 84.38f);
			viewPath.CubicTo(74.8f, 89.56f, 79f, 93.75f, 84.2f, 93.75f);
			viewPath.Close();
			// First of four longer bars, running from x 74.8 to 225.2. Each is 18.75 units tall,
			// and their tops are spaced 37.5 apart, at 112.5, 150, 187.5 and 225.
			viewPath.MoveTo(215.8f, 112.5f);
			viewPath.LineTo(84.2f, 112.5f);
			viewPath.CubicTo(79f, 112.5f, 74.8f, 116.69f, 74.8f, 121.88f);
			viewPath.CubicTo(74.8f, 127.06f, 79f, 131.25f, 84.2f, 131.25f);
			viewPath.LineTo(215.8f, 131.25f);
			viewPath.CubicTo(220.99f, 131.25f, 225.2f, 127.06f, 225.2f, 121.88f);
			viewPath.CubicTo(225.2f, 116.69f, 220.99f, 112.5f, 215.8f, 112.5f);
			viewPath.Close();
			viewPath.MoveTo(215.8f, 150f);
			viewPath.LineTo(84.2f, 150f);
			viewPath.CubicTo(79f, 150f, 74.8f, 154.19f, 74.8f, 159.38f);
			viewPath.CubicTo(74.8f, 164.56f, 79f, 168.75f, 84.2f, 168.75f);
			viewPath.LineTo(215.8f, 168.75f);
			viewPath.CubicTo(220.99f, 168.75f, 225.2f, 164.56f, 225.2f, 159.38f);
			viewPath.CubicTo(225.2f, 154.19f, 220.99f, 150f, 215.8f, 150f);
			viewPath.Close();
			viewPath.MoveTo(215.8f, 187.5f);
			viewPath.LineTo(84.2f, 187.5f);
			viewPath.CubicTo(79f, 187.5f, 74.8f, 191.69f, 74.8f, 196.87f);
			viewPath.CubicTo(74.8f, 202.05f, 79f, 206.25f, 84.2f, 206.25f);
			viewPath.LineTo(215.8f, 206.25f);
			viewPath.CubicTo(220.99f, 206.25f, 225.2f, 202.05f, 225.2f, 196.87f);
			viewPath.CubicTo(225.2f, 191.69f, 220.99f, 187.5f, 215.8f, 187.5f);
			viewPath.Close();
			viewPath.MoveTo(215.8f, 225f);
			viewPath.LineTo(84.2f, 225f);
			viewPath.CubicTo(79f, 225f, 74.8f, 229.19f, 74.8f, 234.38f);
			viewPath.CubicTo(74.8f, 239.55f, 79f, 243.75f, 84.2f, 243.75f);
			viewPath.LineTo(215.8f, 243.75f);
			viewPath.CubicTo(220.99f, 243.75f, 225.2f, 239.55f, 225.2f, 234.38f);
			viewPath.CubicTo(225.2f, 229.19f, 220.99f, 225f, 215.8f, 225f);
			viewPath.Close();

			//// Color Fill
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(menuIconColor);
			// All seven subpaths are filled together in one draw with the single colour.
			canvas.DrawPath(viewPath, paint);
			canvas.Restore();
		}

		/// <summary>
		/// Default-frame overload for the menu icon. Here the colour parameter is named
		/// menuButtonColor and is passed through unchanged.
		/// </summary>
		public static void DrawMenuIcon(Android.Graphics.Canvas canvas, int menuButtonColor)
		{
			AppStyle.DrawMenuIcon(canvas, new RectF(0.0f, 0.0f, 300.0f, 300.0f), AppStyle.ResizingBehavior.AspectFit, menuButtonColor);
		}

		/// <summary>
		/// Fills the menu icon into targetFrame. The path building and fill are wrapped in an inner
		/// block, and Restore runs after that block closes.
		/// </summary>
		public static void DrawMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, AppStyle.ResizingBehavior resizing, int menuButtonColor)
		{
			//// General Declarations
			var paint = CacheForMenuIcon.Paint;

            // Save must come before the Translate and Scale so that the Restore after the block
            // can undo them.
            canvas.Save();
            RectF resizedFrame = CacheForMenuIcon.ResizedFrame;
            AppStyle.ResizingBehaviorApply(resizing, CacheForMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(resizedFrame.Left, resizedFrame.Top);
            canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			// / Group
			{
				// / Bezier Drawing
				var menuIconCanvasmenuIconGroupRect = CacheForMenuIcon.MenuIconCanvasmenuIconGroupRect;
				// The three bars together cover design y 12.9 to 287.05.
				menuIconCanvasmenuIconGroupRect.Set(0.0f, 12.9f, 300.0f, 287.05f);
				var menuIconCanvasmenuIconGroupPath = CacheForMenuIcon.MenuIconCanvasmenuIconGroupPath;
				// Clears the reused path, without which each call would add three more bars on top
				// of the previous ones.
				menuIconCanvasmenuIconGroupPath.Reset();
				// Top rounded bar, from y 12.9 to 61.33, which is 48.43 units tall, with ends
				// rounded by curves of about 24 units.
				menuIconCanvasmenuIconGroupPath.MoveTo(23.79f, 12.9f);
				menuIconCanvasmenuIconGroupPath.LineTo(276.33f, 12.9f);
				menuIconCanvasmenuIconGroupPath.CubicTo(289.37f, 12.9f, 300f, 23.53f, 300f, 36.57f);
				menuIconCanvasmenuIconGroupPath.LineTo(300f, 37.66f);
				menuIconCanvasmenuIconGroupPath.CubicTo(300f, 50.7f, 289.37f, 61.33f, 276.33f, 61.33f);
				menuIconCanvasmenuIconGroupPath.LineTo(23.79f, 61.33f);
				menuIconCanvasmenuIconGroupPath.CubicTo(10.75f, 61.33f, 0.12f, 50.7f, 0.12f, 37.66f);
				menuIconCanvasmenuIconGroupPath.LineTo(0.12f, 36.69f);
				menuIconCanvasmenuIconGroupPath.CubicTo(0.12f, 23.53f, 10.63f, 12.9f, 23.79f, 12.9f);
				menuIconCanvasmenuIconGroupPath.Close();
				// Middle bar, from y 125.82 to 174.13, which is 48.31 units tall. The gap between
				// the top and middle bars is 64.49 units.
				menuIconCanvasmenuIconGroupPath.MoveTo(275.85f, 174.13f);
				menuIconCanvasmenuIconGroupPath.LineTo(24.15f, 174.13f);
				menuIconCanvasmenuIconGroupPath.CubicTo(10.87f, 174.13f, 0f, 163.26f, 0f, 149.98f);
				// This LineTo goes to the point the pen is already at, so it adds no visible edge.
				// The same holds for the other repeated-point LineTo calls in these bars.
				menuIconCanvasmenuIconGroupPath.LineTo(0f, 149.98f);
				menuIconCanvasmenuIconGroupPath.CubicTo(0f, 136.69f, 10.87f, 125.82f, 24.15f, 125.82f);
				menuIconCanvasmenuIconGroupPath.LineTo(275.72f, 125.82f);
				menuIconCanvasmenuIconGroupPath.CubicTo(289.01f, 125.82f, 299.88f, 136.69f, 299.88f, 149.98f);
				menuIconCanvasmenuIconGroupPath.LineTo(299.88f, 149.98f);
				menuIconCanvasmenuIconGroupPath.CubicTo(300f, 163.26f, 289.13f, 174.13f, 275.85f, 174.13f);
				menuIconCanvasmenuIconGroupPath.Close();
				// Bottom bar, from y 238.74 to 287.05, again 48.31 tall. It sits the same 64.61
				// units below the middle bar as the middle bar sits below the top one.
				menuIconCanvasmenuIconGroupPath.MoveTo(275.85f, 287.05f);
				menuIconCanvasmenuIconGroupPath.LineTo(24.15f, 287.05f);
				menuIconCanvasmenuIconGroupPath.CubicTo(10.87f, 287.05f, 0f, 276.18f, 0f, 262.9f);
				menuIconCanvasmenuIconGroupPath.LineTo(0f, 262.9f);
				menuIconCanvasmenuIconGroupPath.CubicTo(0f, 249.61f, 10.87f, 238.74f, 24.15f, 238.74f);
				menuIconCanvasmenuIconGroupPath.LineTo(275.72f, 238.74f);
				menuIconCanvasmenuIconGroupPath.CubicTo(289.01f, 238.74f, 299.88f, 249.61f, 299.88f, 262.9f);
				menuIconCanvasmenuIconGroupPath.LineTo(299.88f, 262.9f);
				menuIconCanvasmenuIconGroupPath.CubicTo(300f, 276.18f, 289.13f, 287.05f, 275.85f, 287.05f);
				menuIconCanvasmenuIconGroupPath.Close();

				//// MenuIconGroup Drawing
				paint.Reset();
				paint.Flags = PaintFlags.AntiAlias;
				paint.SetStyle(Android.Graphics.Paint.Style.Fill);
				paint.Color = new Android.Graphics.Color(menuButtonColor);
				canvas.DrawPath(menuIconCanvasmenuIconGroupPath, paint);
			}
			// Restore runs outside the inner block but still in the same method, so every call
			// pairs one Save with one Restore.
			canvas.Restore();
		}

		/// <summary>
		/// Default-frame overload for the home icon: a 300 by 300 frame at the origin, using
		/// AspectFit.
		/// </summary>
		public static void DrawHomeMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
		{
			AppStyle.DrawHomeMenuIcon(canvas, new RectF(0.0f, 0.0f, 300.0f, 300.0f), AppStyle.ResizingBehavior.AspectFit, menuIconColor);
		}

		/// <summary>
		/// Fills the home icon into targetFrame with the same save, resize, translate, scale, fill
		/// and restore sequence, using its own cache holder.
		/// </summary>
		public static void DrawHomeMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, AppStyle.ResizingBehavior resizing, int menuIconColor)
		{
			//// General Declarations
			var paint = CacheForHomeMenuIcon.Paint;
			// Saves the matrix, which the Restore at the end pops back after the Translate and
			// Scale.
			canvas.Save();
			RectF resizedFrame = CacheForHomeMenuIcon.ResizedFrame;
			AppStyle.ResizingBehaviorApply(resizing, CacheForHomeMenuIcon.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			// / Bezier Drawing
			var homeMenuPathRect = CacheForHomeMenuIcon.HomeMenuPathRect;
			homeMenuPathRect.Set(0.0f, 10.25f, 300.0f, 289.75f);
			var homeMenuPathPath = CacheForHomeMenuIcon.HomeMenuPathPath;
			// Clears the reused path before adding this icon's four subpaths.
			homeMenuPathPath.Reset();
			// First subpath: an inverted-V band rising from both sides to an apex near (150,
			// 10.25). Some control points fall just outside 0 to 300, at x -1.6 and 301.66.
			homeMenuPathPath.MoveTo(295.3f, 130.93f);
			homeMenuPathPath.LineTo(158.9f, 13.58f);
			homeMenuPathPath.CubicTo(153.75f, 9.14f, 146.19f, 9.14f, 141.16f, 13.58f);
			homeMenuPathPath.LineTo(4.76f, 130.93f);
			homeMenuPathPath.CubicTo(-1f, 135.84f, -1.6f, 144.47f, 3.32f, 150.1f);
			homeMenuPathPath.CubicTo(8.23f, 155.86f, 16.86f, 156.46f, 22.5f, 151.54f);
			homeMenuPathPath.LineTo(150.03f, 41.98f);
			homeMenuPathPath.LineTo(277.44f, 151.54f);
			homeMenuPathPath.CubicTo(279.96f, 153.7f, 283.2f, 154.78f, 286.31f, 154.78f);
			homeMenuPathPath.CubicTo(290.15f, 154.78f, 293.99f, 153.22f, 296.62f, 150.1f);
			homeMenuPathPath.CubicTo(301.66f, 144.47f, 300.94f, 135.84f, 295.3f, 130.93f);
			homeMenuPathPath.Close();
			// Round outline of radius 30.68 (180.71 minus 150.03), centred at (150.03, 167.13).
			homeMenuPathPath.MoveTo(150.03f, 136.44f);
			homeMenuPathPath.CubicTo(166.93f, 136.44f, 180.71f, 150.22f, 180.71f, 167.13f);
			homeMenuPathPath.CubicTo(180.71f, 184.03f, 166.93f, 197.81f, 150.03f, 197.81f);
			homeMenuPathPath.CubicTo(133.13f, 197.81f, 119.35f, 184.03f, 119.35f, 167.13f);
			homeMenuPathPath.CubicTo(119.35f, 150.22f, 133.13f, 136.44f, 150.03f, 136.44f);
			homeMenuPathPath.Close();
			// Body outline from x 40.48 to 259.7. It rises to a point at about (150, 59.4) and
			// reaches down to y 289.75, enclosing the round outline above.
			homeMenuPathPath.MoveTo(154.46f, 61.04f);
			homeMenuPathPath.CubicTo(151.95f, 58.89f, 148.11f, 58.89f, 145.6f, 61.04f);
			homeMenuPathPath.LineTo(42.87f, 149.63f);
			homeMenuPathPath.CubicTo(41.31f, 150.94f, 40.48f, 152.86f, 40.48f, 154.78f);
			homeMenuPathPath.LineTo(40.48f, 282.92f);
			homeMenuPathPath.CubicTo(40.48f, 286.63f, 43.59f, 289.75f, 47.31f, 289.75f);
			homeMenuPathPath.LineTo(252.87f, 289.75f);
			homeMenuPathPath.CubicTo(256.59f, 289.75f, 259.7f, 286.75f, 259.7f, 282.92f);
			homeMenuPathPath.LineTo(259.7f, 154.9f);
			homeMenuPathPath.CubicTo(259.7f, 152.86f, 258.87f, 151.06f, 257.31f, 149.75f);
			homeMenuPathPath.LineTo(154.46f, 61.04f);
			homeMenuPathPath.Close();
			// Outline whose bottom tip is at (150.03, 267.69) and whose upper part spans x 92.02
			// to 207.92. It surrounds the round outline, so the visible result of overlapping
			// subpaths depends on the path's fill type and winding.
			homeMenuPathPath.MoveTo(155.42f, 265.06f);
			homeMenuPathPath.CubicTo(154.11f, 266.74f, 152.19f, 267.69f, 150.03f, 267.69f);
			homeMenuPathPath.CubicTo(147.87f, 267.69f, 145.95f, 266.74f, 144.64f, 265.06f);
			homeMenuPathPath.CubicTo(139.24f, 258.11f, 92.02f, 196.85f, 92.02f, 167.13f);
			homeMenuPathPath.CubicTo(92.02f, 135.12f, 118.03f, 109.23f, 149.91f, 109.23f);
			homeMenuPathPath.CubicTo(181.91f, 109.23f, 207.92f, 135.24f, 207.92f, 167.13f);
			homeMenuPathPath.CubicTo(208.04f, 196.85f, 160.82f, 258.22f, 155.42f, 265.06f);
			homeMenuPathPath.Close();

			//// Color Fill
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(menuIconColor);
			// All four subpaths are filled together in the single colour.
			canvas.DrawPath(homeMenuPathPath, paint);
			canvas.Restore();
		}

		/// <summary>
		/// Default-frame overload for the share icon. It forwards a 300 by 300 frame at the origin
		/// with AspectFit to the full overload.
		/// </summary>
		public static void DrawShareMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
		{
			AppStyle.DrawShareMenuIcon(canvas, new RectF(0.0f, 0.0f, 300.0f, 300.0f), AppStyle.ResizingBehavior.AspectFit, menuIconColor);
		}
		#endregion

	}
}
