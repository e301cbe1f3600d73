/*
 * Draws flat vector icons onto an Android Canvas from geometry laid out in a 300 by 300 design
 * space. Each full drawing method saves the canvas, maps the icon's OriginalFrame onto the
 * caller's target frame with ResizingBehaviorApply, then translates and scales so the fixed
 * coordinates below land inside that frame. It builds each shape into a RectF and Path taken from
 * a per-icon cache object, fills it with a Paint from the same cache, and restores the canvas at
 * the end. Most icons fill a disc in the first colour and draw a glyph over it in the second; the
 * profile menu icon uses one colour and no disc. The short overloads pass a 0..300 frame at the
 * origin with AspectFit.
 */
namespace NordeRo.GlobalBooker.CustomControl
{
	using System;
	using Android.Graphics;

	public partial class AppStyle
	{
		//// DrawPassword Method
		public static void DrawPassword(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
		{
			// The Paint is reset before every shape, so colour, style or flags left from an
			// earlier shape or an earlier call never carry into the next fill.
			Paint paint = CacheForPassword.Paint;

			// Save pairs with the Restore at the end of the method, so the translate and scale
			// below affect only this icon and not whatever the caller draws afterwards.
			canvas.Save();

			var resizedFrame = CacheForPassword.ResizedFrame;
			// ResizingBehaviorApply writes its result into resizedFrame, passed as the last
			// argument, rather than returning a new rectangle; the lines below read that filled-in
			// frame.
			ResizingBehaviorApply(resizing, CacheForPassword.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			// All coordinates below are in 300-unit design space, so each axis is scaled by frame
			// size over 300. For example, a resized frame 60 pixels wide gives 60 / 300 = 0.2, and
			// the disc edge at x = 25 lands 5 pixels right of the frame's left edge.
			canvas.Scale(resizedFrame.Width() / 300, resizedFrame.Height() / 300);

			//Oval 9 Drawing
			RectF oval9Rect = CacheForPassword.Oval9Rect;
			// The background disc is inset 25 units on every side, so it is 250 units across and
			// centred on (150, 150).
			oval9Rect.Set(25, 25, 275, 275);
			Path oval9Path = CacheForPassword.Oval9Path;
			// Reset empties any geometry already held by the path, so shapes from a previous call
			// do not pile up in the same Path.
			oval9Path.Reset();

			oval9Path.AddOval(oval9Rect, Path.Direction.Cw);
			// Paint.Reset also clears anti-aliasing, which is why the flag is assigned again after
			// every reset in this file.
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			// The int is read as a packed ARGB colour, so its alpha byte decides how opaque the
			// shape is.
			paint.Color = new Android.Graphics.Color(fillColor);
			canvas.DrawPath(oval9Path, paint);

			//// Bezier Drawing
			RectF bezierRect = CacheForPassword.BezierRect;
			bezierRect.Set(114.85f, 60.48f, 239.52f, 185.54f);
			Path bezierPath = CacheForPassword.BezierPath;
			bezierPath.Reset();
			// One closed outline with no holes: a quarter arc from the right (239.52, 152.56) up
			// to the top (147.45, 60.48), a straight drop to y = 112.73, a curve around a small
			// circle of roughly 36 units radius near the centre, and a straight line back out to
			// the start.
			bezierPath.MoveTo(239.52f, 152.56f);
			bezierPath.CubicTo(239.52f, 101.71f, 198.31f, 60.48f, 147.45f, 60.48f);
			bezierPath.LineTo(147.45f, 112.73f);
			bezierPath.CubicTo(129.12f, 114.68f, 114.85f, 130.18f, 114.85f, 149.03f);
			bezierPath.CubicTo(114.85f, 169.2f, 131.19f, 185.54f, 151.35f, 185.54f);
			bezierPath.CubicTo(170.33f, 185.54f, 185.92f, 171.07f, 187.69f, 152.56f);
			bezierPath.LineTo(239.52f, 152.56f);
			bezierPath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(bezierPath, paint);

			////Oval Drawing
			RectF ovalRect = CacheForPassword.OvalRect;
			// Right and bottom are written as left or top plus 20.1, so every dot has the same
			// 20.1-unit diameter; the eight dots step around the centre from the upper left, down
			// the left side and across the bottom.
			ovalRect.Set(100.9f, 68.6f, 100.9f + 20.1f, 68.6f + 20.1f);
			Path ovalPath = CacheForPassword.OvalPath;
			ovalPath.Reset();

			ovalPath.AddOval(ovalRect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(ovalPath, paint);

			//// Oval 2 Drawing
			RectF oval2Rect = CacheForPassword.Oval2Rect;
			oval2Rect.Set(71.3f, 98.2f, 71.3f + 20.1f, 98.2f + 20.1f);
			Path oval2Path = CacheForPassword.Oval2Path;
			oval2Path.Reset();

			oval2Path.AddOval(oval2Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval2Path, paint);

			//// Oval 3 Drawing
			RectF oval3Rect = CacheForPassword.Oval3Rect;
			oval3Rect.Set(60.45f, 138.6f, 60.45f + 20.1f, 138.6f + 20.1f);
			Path oval3Path = CacheForPassword.Oval3Path;
			oval3Path.Reset();

			oval3Path.AddOval(oval3Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval3Path, paint);

			//// Oval 4 Drawing
			RectF oval4Rect = CacheForPassword.Oval4Rect;
			oval4Rect.Set(70.5f, 179f, 70.5f + 20.1f, 179f + 20.1f);
			Path oval4Path = CacheForPassword.Oval4Path;
			oval4Path.Reset();

			oval4Path.AddOval(oval4Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval4Path, paint);

			//// Oval 5 Drawing
			RectF oval5Rect = CacheForPassword.Oval5Rect;
			oval5Rect.Set(100.9f, 208.6f, 100.9f + 20.1f, 208.6f + 20.1f);
			Path oval5Path = CacheForPassword.Oval5Path;
			oval5Path.Reset();

			oval5Path.AddOval(oval5Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval5Path, paint);

			//// Oval 6 Drawing
			RectF oval6Rect = CacheForPassword.Oval6Rect;
			oval6Rect.Set(141.3f, 219.45f, 141.3f + 20.1f, 219.45f + 20.1f);
			Path oval6Path = CacheForPassword.Oval6Path;
			oval6Path.Reset();

			oval6Path.AddOval(oval6Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval6Path, paint);

			//// Oval 7 Drawing
			RectF oval7Rect = CacheForPassword.Oval7Rect;
			oval7Rect.Set(181.7f, 208.6f, 181.7f + 20.1f, 208.6f + 20.1f);
			Path oval7Path = CacheForPassword.Oval7Path;
			oval7Path.Reset();

			oval7Path.AddOval(oval7Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval7Path, paint);

			//// Oval 8 Drawing
			RectF oval8Rect = CacheForPassword.Oval8Rect;
			oval8Rect.Set(211.3f, 179f, 211.3f + 20.1f, 179f + 20.1f);
			Path oval8Path = CacheForPassword.Oval8Path;
			oval8Path.Reset();

			oval8Path.AddOval(oval8Rect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(oval8Path, paint);

			// Undoes the translate and scale applied at the start of the method.
			canvas.Restore();
		}

		//// DrawUser Method
		public static void DrawUser(Canvas canvas, int fillColor, int innerFillColor)
		{
			// Draws into a 300 by 300 frame at the canvas origin with AspectFit, so at scale 1 the
			// design units are pixels.
			DrawUser(canvas, new RectF(0f, 0f, 300f, 300f), ResizingBehavior.AspectFit, fillColor, innerFillColor);
		}

		public static void DrawUser(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
		{
			// Same save, fit, scale, fill, restore sequence as DrawPassword, with its own cache
			// object for the paint, frames and paths.
			Paint paint = CacheForUser.Paint;

			canvas.Save();

			var resizedFrame = CacheForUser.ResizedFrame;
			ResizingBehaviorApply(resizing, CacheForUser.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			canvas.Scale(resizedFrame.Width() / 300, resizedFrame.Height() / 300);

			RectF outlineViewRect = CacheForUser.OutlineViewRect;
			outlineViewRect.Set(25f, 25f, 275f, 275f);
			Path outlineViewPath = CacheForUser.OutlineViewPath;
			outlineViewPath.Reset();

			outlineViewPath.AddOval(outlineViewRect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(fillColor);
			canvas.DrawPath(outlineViewPath, paint);

			//// BodyView Drawing
			RectF bodyViewRect = CacheForUser.BodyViewRect;
			// The body spans x 70 to 230 and y 170.06 to 229.83, a band 160 units wide below the
			// head.
			bodyViewRect.Set(70f, 170.06f, 70f + 160f, 170.06f + 59.77f);
			Path bodyViewPath = CacheForUser.BodyViewPath;
			bodyViewPath.Reset();

			// The path starts at the right shoulder, dips to y = 189.83 under the head, rises
			// again at the left shoulder, rounds the bottom corners with a 15-unit radius (85 back
			// to 70) and runs along a flat bottom at y = 229.83. The two LineTo calls at 197.5 and
			// 215 lie on that same bottom edge.
			bodyViewPath.MoveTo(189.42f, 170.06f);
			bodyViewPath.CubicTo(179.42f, 182.23f, 165.46f, 189.83f, 150f, 189.83f);
			bodyViewPath.CubicTo(134.54f, 189.83f, 120.58f, 182.23f, 110.58f, 170.06f);
			bodyViewPath.CubicTo(87.83f, 172.29f, 70f, 191.51f, 70f, 214.83f);
			bodyViewPath.CubicTo(70f, 223.1f, 76.73f, 229.83f, 85f, 229.83f);
			bodyViewPath.LineTo(197.5f, 229.83f);
			bodyViewPath.LineTo(215f, 229.83f);
			bodyViewPath.CubicTo(223.27f, 229.83f, 230f, 223.1f, 230f, 214.83f);
			bodyViewPath.CubicTo(230f, 191.51f, 212.17f, 172.29f, 189.42f, 170.06f);
			bodyViewPath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(bodyViewPath, paint);

			//// HeadView Drawing
			RectF headViewRect = CacheForUser.HeadViewRect;
			// An ellipse 90 wide and 109.7 tall; its bottom at 179.85 overlaps the top of the body
			// at 170.06, and because both use innerFillColor the overlap merges into one
			// silhouette.
			headViewRect.Set(105f, 70.15f, 105f + 90f, 70.15f + 109.7f);
			Path headViewPath = CacheForUser.HeadViewPath;
			headViewPath.Reset();

			headViewPath.AddOval(headViewRect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(headViewPath, paint);

			canvas.Restore();
		}

		//// DrawContactNumber Method
		public static void DrawContactNumber(Canvas canvas, int fillColor, int innerFillColor)
		{
			// Draws into a 300 by 300 frame at the canvas origin with AspectFit.
			DrawContactNumber(canvas, new RectF(0f, 0f, 300f, 300f), ResizingBehavior.AspectFit, fillColor, innerFillColor);
		}

		public static void DrawContactNumber(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
		{
			Paint paint = CacheForContactNumber.Paint;

			canvas.Save();

			var resizedFrame = CacheForContactNumber.ResizedFrame;
			ResizingBehaviorApply(resizing, CacheForContactNumber.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			canvas.Scale(resizedFrame.Width() / 300, resizedFrame.Height() / 300);

			//// Oval Drawing
			RectF ovalRect = CacheForContactNumber.OvalRect;
			ovalRect.Set(25f, 25f, 275f, 275f);
			Path ovalPath = CacheForContactNumber.OvalPath;
			ovalPath.Reset();

			// The first subpath is a rounded rectangle (97.72..202.28 by 60..240, corner radius
			// about 12) traced clockwise on screen, while the circle that follows is traced
			// counter-clockwise. Under the Path's default winding fill the opposite directions
			// cancel, so the rectangle is cut out of the disc instead of filled.
			ovalPath.MoveTo(202.28f, 227.84f);
			ovalPath.CubicTo(202.28f, 234.52f, 196.81f, 240f, 190.13f, 240f);
			ovalPath.LineTo(109.87f, 240f);
			ovalPath.CubicTo(103.19f, 240f, 97.72f, 234.52f, 97.72f, 227.84f);
			ovalPath.LineTo(97.72f, 72.16f);
			ovalPath.CubicTo(97.72f, 65.48f, 103.19f, 60f, 109.87f, 60f);
			ovalPath.LineTo(190.13f, 60f);
			ovalPath.CubicTo(196.81f, 60f, 202.28f, 65.48f, 202.28f, 72.16f);
			ovalPath.LineTo(202.28f, 227.84f);
			ovalPath.Close();
			// The circle is built from four cubic curves through its top, left, bottom and right
			// points rather than AddOval, which lets its direction be chosen to oppose the
			// rectangle above.
			ovalPath.MoveTo(150f, 25f);
			ovalPath.CubicTo(80.96f, 25f, 25f, 80.97f, 25f, 150f);
			ovalPath.CubicTo(25f, 219.04f, 80.96f, 275f, 150f, 275f);
			ovalPath.CubicTo(219.04f, 275f, 275f, 219.04f, 275f, 150f);
			ovalPath.CubicTo(275f, 80.97f, 219.04f, 25f, 150f, 25f);
			ovalPath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(fillColor);
			canvas.DrawPath(ovalPath, paint);

			//// Bezier Drawing
			RectF bezierRect = CacheForContactNumber.BezierRect;
			bezierRect.Set(97.72f, 60f, 97.72f + 104.57f, 60f + 179.99f);
			Path bezierPath = CacheForContactNumber.BezierPath;
			bezierPath.Reset();
			// The screen rectangle, the round button and the thin slot below are each traced
			// clockwise, opposite to the outer outline at the end of this path, so all three are
			// holes in the filled body. Since the disc already has a hole of the same outline,
			// those holes show whatever lies beneath the icon.
			bezierPath.MoveTo(193.82f, 217.5f);
			bezierPath.LineTo(106.17f, 217.5f);
			bezierPath.LineTo(106.17f, 79.3f);
			bezierPath.LineTo(193.82f, 79.3f);
			bezierPath.LineTo(193.82f, 217.5f);
			bezierPath.Close();
			// A circle centred on (150, 227.85) with a radius of about 6.1, built from four
			// cubics.
			bezierPath.MoveTo(150f, 233.9f);
			bezierPath.CubicTo(146.63f, 233.9f, 143.9f, 231.19f, 143.9f, 227.85f);
			bezierPath.CubicTo(143.9f, 224.51f, 146.63f, 221.8f, 150f, 221.8f);
			bezierPath.CubicTo(153.37f, 221.8f, 156.1f, 224.51f, 156.1f, 227.85f);
			bezierPath.CubicTo(156.1f, 231.19f, 153.37f, 233.9f, 150f, 233.9f);
			bezierPath.Close();
			// A slot 135.68..164.31 wide and 2.94 tall with rounded ends, above the screen.
			bezierPath.MoveTo(137.17f, 68.76f);
			bezierPath.LineTo(162.83f, 68.76f);
			bezierPath.CubicTo(163.66f, 68.76f, 164.31f, 69.42f, 164.31f, 70.25f);
			bezierPath.CubicTo(164.31f, 71.05f, 163.66f, 71.7f, 162.83f, 71.7f);
			bezierPath.LineTo(137.17f, 71.7f);
			bezierPath.CubicTo(136.34f, 71.7f, 135.68f, 71.05f, 135.68f, 70.25f);
			bezierPath.CubicTo(135.68f, 69.42f, 136.34f, 68.76f, 137.17f, 68.76f);
			bezierPath.Close();
			// The same rounded rectangle as the cut-out in the disc, traced in the opposite
			// turning sense, so the body exactly fills that hole.
			bezierPath.MoveTo(190.13f, 60f);
			bezierPath.LineTo(109.87f, 60f);
			bezierPath.CubicTo(103.19f, 60f, 97.72f, 65.48f, 97.72f, 72.16f);
			bezierPath.LineTo(97.72f, 227.84f);
			bezierPath.CubicTo(97.72f, 234.52f, 103.19f, 240f, 109.87f, 240f);
			bezierPath.LineTo(190.13f, 240f);
			bezierPath.CubicTo(196.81f, 240f, 202.28f, 234.52f, 202.28f, 227.84f);
			bezierPath.LineTo(202.28f, 72.16f);
			bezierPath.CubicTo(202.28f, 65.48f, 196.81f, 60f, 190.13f, 60f);
			bezierPath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(bezierPath, paint);

			canvas.Restore();
		}

		//// DrawPromocode Method
		public static void DrawPromocode(Canvas canvas, int fillColor, int innerFillColor)
		{
			// Draws into a 300 by 300 frame at the canvas origin with AspectFit.
			DrawPromocode(canvas, new RectF(0f, 0f, 300f, 300f), ResizingBehavior.AspectFit, fillColor, innerFillColor);
		}

		public static void DrawPromocode(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
		{
			Paint paint = CacheForPromocode.Paint;

			canvas.Save();

			var resizedFrame = CacheForPromocode.ResizedFrame;
			ResizingBehaviorApply(resizing, CacheForPromocode.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			canvas.Scale(resizedFrame.Width() / 300, resizedFrame.Height() / 300);

			//// Oval Drawing
			RectF ovalRect = CacheForPromocode.OvalRect;
			ovalRect.Set(25f, 25f, 275f, 275f);
			Path ovalPath = CacheForPromocode.OvalPath;
			ovalPath.Reset();

			ovalPath.AddOval(ovalRect, Path.Direction.Cw);
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(fillColor);
			canvas.DrawPath(ovalPath, paint);

			//// Bezier Drawing
			RectF bezierRect = CacheForPromocode.BezierRect;
			bezierRect.Set(77.8f, 74f, 77.8f + 169.9f, 74f + 160.8f);
			Path bezierPath = CacheForPromocode.BezierPath;
			bezierPath.Reset();
			// The tag outline runs left along its top edge, down the left side, diagonally to
			// (187.4, 234.8) and back up through (247.7, 165.5), which is counter-clockwise on
			// screen. The repeated points at (143, 74.3) add zero-length segments and change
			// nothing in the fill.
			bezierPath.MoveTo(143f, 74.3f);
			bezierPath.LineTo(143f, 74.3f);
			bezierPath.LineTo(143f, 74.3f);
			bezierPath.LineTo(142.7f, 74f);
			bezierPath.LineTo(110.4f, 76.3f);
			bezierPath.LineTo(77.8f, 78.3f);
			bezierPath.LineTo(80.1f, 110.9f);
			bezierPath.LineTo(82.3f, 143.4f);
			bezierPath.LineTo(82.4f, 143.5f);
			bezierPath.LineTo(187.4f, 234.8f);
			bezierPath.LineTo(247.7f, 165.5f);
			bezierPath.LineTo(143f, 74.3f);
			bezierPath.Close();
			// A circle of radius 17.6 centred on (111.5, 107.9), traced clockwise on screen,
			// opposite to the tag, so it is cut out as a hole.
			bezierPath.MoveTo(111.5f, 125.5f);
			bezierPath.CubicTo(101.8f, 125.5f, 93.9f, 117.6f, 93.9f, 107.9f);
			bezierPath.CubicTo(93.9f, 98.2f, 101.8f, 90.3f, 111.5f, 90.3f);
			bezierPath.CubicTo(121.2f, 90.3f, 129.1f, 98.2f, 129.1f, 107.9f);
			bezierPath.CubicTo(129.1f, 117.6f, 121.3f, 125.5f, 111.5f, 125.5f);
			bezierPath.Close();
			// This glyph outline, with stems reaching y = 118 at the top and y = 198 at the
			// bottom, is traced in the same turning sense as the circle above, so it is also cut
			// out of the tag.
			bezierPath.MoveTo(186.6f, 181.8f);
			bezierPath.CubicTo(184.9f, 183.3f, 182.8f, 184.6f, 180.4f, 185.5f);
			bezierPath.CubicTo(178f, 186.4f, 175.3f, 187f, 172.4f, 187.3f);
			bezierPath.LineTo(171.4f, 197.1f);
			bezierPath.CubicTo(171.4f, 197.4f, 171.3f, 197.6f, 171.2f, 197.7f);
			bezierPath.CubicTo(171.1f, 197.9f, 170.9f, 198f, 170.6f, 198.2f);
			bezierPath.CubicTo(170.3f, 198.3f, 169.9f, 198.4f, 169.4f, 198.5f);
			bezierPath.CubicTo(168.9f, 198.6f, 168.3f, 198.6f, 167.5f, 198.6f);
			bezierPath.CubicTo(166.5f, 198.6f, 165.7f, 198.6f, 165.1f, 198.5f);
			bezierPath.CubicTo(164.5f, 198.4f, 164f, 198.3f, 163.7f, 198.1f);
			bezierPath.CubicTo(163.4f, 197.9f, 163.1f, 197.7f, 163f, 197.4f);
			bezierPath.CubicTo(162.9f, 197.1f, 162.9f, 196.8f, 162.9f, 196.5f);
			bezierPath.LineTo(163.9f, 187.2f);
			bezierPath.CubicTo(162.6f, 187f, 161.3f, 186.8f, 160.2f, 186.5f);
			bezierPath.CubicTo(159f, 186.2f, 158f, 185.9f, 157f, 185.5f);
			bezierPath.CubicTo(156f, 185.2f, 155.2f, 184.8f, 154.5f, 184.4f);
			bezierPath.CubicTo(153.8f, 184f, 153.3f, 183.7f, 152.9f, 183.3f);
			bezierPath.CubicTo(152.5f, 182.9f, 152.3f, 182.4f, 152.1f, 181.7f);
			bezierPath.CubicTo(151.9f, 181f, 151.9f, 180f, 151.9f, 178.6f);
			bezierPath.CubicTo(151.9f, 177.5f, 151.9f, 176.7f, 152f, 176f);
			bezierPath.CubicTo(152.1f, 175.3f, 152.2f, 174.8f, 152.3f, 174.4f);
			bezierPath.CubicTo(152.5f, 174f, 152.6f, 173.8f, 152.9f, 173.6f);
			bezierPath.CubicTo(153.1f, 173.5f, 153.4f, 173.4f, 153.7f, 173.4f);
			bezierPath.CubicTo(154.1f, 173.4f, 154.7f, 173.6f, 155.5f, 174.1f);
			bezierPath.CubicTo(156.3f, 174.6f, 157.3f, 175.1f, 158.4f, 175.6f);
			bezierPath.CubicTo(159.6f, 176.1f, 161.1f, 176.7f, 162.8f, 177.1f);
			bezierPath.CubicTo(164.5f, 177.6f, 166.5f, 177.8f, 168.8f, 177.8f);
			bezierPath.CubicTo(172.4f, 177.8f, 175.1f, 177.1f, 176.8f, 175.8f);
			bezierPath.CubicTo(178.6f, 174.5f, 179.4f, 172.7f, 179.4f, 170.5f);
			bezierPath.CubicTo(179.4f, 169f, 179f, 167.8f, 178.3f, 166.9f);
			bezierPath.CubicTo(177.5f, 165.9f, 176.5f, 165.1f, 175.3f, 164.4f);
			bezierPath.CubicTo(174.1f, 163.7f, 172.6f, 163f, 171f, 162.5f);
			bezierPath.CubicTo(169.4f, 161.9f, 167.8f, 161.3f, 166.2f, 160.7f);
			bezierPath.CubicTo(164.5f, 160.1f, 162.9f, 159.3f, 161.3f, 158.4f);
			bezierPath.CubicTo(159.7f, 157.5f, 158.3f, 156.5f, 157f, 155.2f);
			bezierPath.CubicTo(155.7f, 153.9f, 154.7f, 152.4f, 154f, 150.6f);
			bezierPath.CubicTo(153.2f, 148.8f, 152.9f, 146.6f, 152.9f, 144.1f);
			bezierPath.CubicTo(152.9f, 141.8f, 153.3f, 139.7f, 154f, 137.8f);
			bezierPath.CubicTo(154.8f, 135.9f, 155.9f, 134.3f, 157.3f, 132.8f);
			bezierPath.CubicTo(158.8f, 131.4f, 160.5f, 130.3f, 162.6f, 129.4f);
			bezierPath.CubicTo(164.7f, 128.5f, 167.1f, 127.9f, 169.8f, 127.6f);
			bezierPath.LineTo(170.7f, 118.3f);
			bezierPath.CubicTo(170.7f, 118.1f, 170.8f, 117.9f, 170.9f, 117.7f);
			bezierPath.CubicTo(171f, 117.5f, 171.2f, 117.4f, 171.5f, 117.2f);
			bezierPath.CubicTo(171.8f, 117.1f, 172.2f, 117f, 172.7f, 116.9f);
			bezierPath.CubicTo(173.2f, 116.8f, 173.8f, 116.8f, 174.6f, 116.8f);
			bezierPath.CubicTo(175.6f, 116.8f, 176.4f, 116.8f, 177f, 116.9f);
			bezierPath.CubicTo(177.6f, 117f, 178.1f, 117.1f, 178.4f, 117.3f);
			bezierPath.CubicTo(178.7f, 117.5f, 179f, 117.7f, 179.1f, 118f);
			bezierPath.CubicTo(179.2f, 118.3f, 179.2f, 118.6f, 179.2f, 118.9f);
			bezierPath.LineTo(178.3f, 127.6f);
			bezierPath.CubicTo(179.2f, 127.7f, 180.1f, 127.9f, 181f, 128.1f);
			bezierPath.CubicTo(182f, 128.3f, 182.8f, 128.6f, 183.7f, 128.9f);
			bezierPath.CubicTo(184.5f, 129.2f, 185.3f, 129.5f, 186f, 129.8f);
			bezierPath.CubicTo(186.7f, 130.1f, 187.1f, 130.4f, 187.4f, 130.7f);
			bezierPath.CubicTo(187.7f, 131f, 187.9f, 131.2f, 188f, 131.5f);
			bezierPath.CubicTo(188.1f, 131.8f, 188.3f, 132.1f, 188.3f, 132.5f);
			bezierPath.CubicTo(188.4f, 132.9f, 188.4f, 133.3f, 188.5f, 133.9f);
			bezierPath.CubicTo(188.5f, 134.4f, 188.5f, 135.1f, 188.5f, 135.8f);
			bezierPath.CubicTo(188.5f, 136.8f, 188.5f, 137.5f, 188.4f, 138.1f);
			bezierPath.CubicTo(188.4f, 138.7f, 188.3f, 139.2f, 188.1f, 139.5f);
			bezierPath.CubicTo(188f, 139.8f, 187.8f, 140f, 187.7f, 140.1f);
			bezierPath.CubicTo(187.5f, 140.2f, 187.4f, 140.3f, 187.1f, 140.3f);
			bezierPath.CubicTo(186.7f, 140.3f, 186.1f, 140.1f, 185.3f, 139.7f);
			bezierPath.CubicTo(184.5f, 139.3f, 183.6f, 138.9f, 182.5f, 138.4f);
			bezierPath.CubicTo(181.4f, 137.9f, 180.1f, 137.5f, 178.6f, 137.1f);
			bezierPath.CubicTo(177.1f, 136.7f, 175.5f, 136.5f, 173.8f, 136.5f);
			bezierPath.CubicTo(172.2f, 136.5f, 170.8f, 136.7f, 169.7f, 137f);
			bezierPath.CubicTo(168.6f, 137.3f, 167.6f, 137.7f, 166.9f, 138.3f);
			bezierPath.CubicTo(166.2f, 138.9f, 165.7f, 139.5f, 165.3f, 140.3f);
			bezierPath.CubicTo(165f, 141.1f, 164.8f, 141.9f, 164.8f, 142.8f);
			bezierPath.CubicTo(164.8f, 144.2f, 165.2f, 145.5f, 166f, 146.4f);
			bezierPath.CubicTo(166.8f, 147.4f, 167.8f, 148.2f, 169.1f, 148.9f);
			bezierPath.CubicTo(170.4f, 149.6f, 171.8f, 150.2f, 173.4f, 150.8f);
			bezierPath.CubicTo(175f, 151.4f, 176.7f, 152f, 178.3f, 152.6f);
			bezierPath.CubicTo(180f, 153.3f, 181.6f, 154f, 183.2f, 154.8f);
			bezierPath.CubicTo(184.8f, 155.6f, 186.2f, 156.7f, 187.5f, 157.9f);
			bezierPath.CubicTo(188.8f, 159.1f, 189.8f, 160.6f, 190.5f, 162.4f);
			bezierPath.CubicTo(191.3f, 164.2f, 191.6f, 166.3f, 191.6f, 168.8f);
			bezierPath.CubicTo(191.6f, 171.4f, 191.1f, 173.8f, 190.2f, 175.9f);
			bezierPath.CubicTo(189.7f, 178.5f, 188.3f, 180.3f, 186.6f, 181.8f);
			bezierPath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			paint.Color = new Android.Graphics.Color(innerFillColor);
			canvas.DrawPath(bezierPath, paint);

			// Undoes the translate and scale applied at the start of the method.
			canvas.Restore();
		}

		//// DrawProfileMenuIcon Method
		public static void DrawProfileMenuIcon(Canvas canvas, int menuIconColor)
		{
			// Draws into a 300 by 300 frame at the canvas origin with AspectFit.
			DrawProfileMenuIcon(canvas, new RectF(0f, 0f, 300f, 300f), ResizingBehavior.AspectFit, menuIconColor);
		}

		public static void DrawProfileMenuIcon(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
		{
			Paint paint = CacheForProfileMenuIcon.Paint;

			canvas.Save();

			var resizedFrame = CacheForProfileMenuIcon.ResizedFrame;
			ResizingBehaviorApply(resizing, CacheForProfileMenuIcon.OriginalFrame, targetFrame, resizedFrame);
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			canvas.Scale(resizedFrame.Width() / 300, resizedFrame.Height() / 300);

			//// ProfileMenuIconShape Drawing
			RectF profileMenuIconShapeRect = CacheForProfileMenuIcon.ProfileMenuIconShapeRect;
			// Unlike the other icons there is no background disc, and the shape spans the full
			// 0..300 frame, so it reaches the edges of the resized frame.
			profileMenuIconShapeRect.Set(0f, 0f, 300f, 300f);
			Path profileMenuIconShapePath = CacheForProfileMenuIcon.ProfileMenuIconShapePath;
			profileMenuIconShapePath.Reset();

			// The head is a closed outline 168.74 units wide (65.63 to 234.37) and 206.25 tall,
			// made of four cubics running from the chin round the left, top and right.
			profileMenuIconShapePath.MoveTo(150f, 206.25f);
			profileMenuIconShapePath.CubicTo(103.47f, 206.25f, 65.63f, 159.98f, 65.63f, 103.13f);
			profileMenuIconShapePath.CubicTo(65.63f, 75.97f, 74.15f, 50.34f, 89.64f, 30.98f);
			profileMenuIconShapePath.CubicTo(105.61f, 11f, 127.06f, 0f, 150f, 0f);
			profileMenuIconShapePath.CubicTo(196.52f, 0f, 234.37f, 46.27f, 234.37f, 103.13f);
			profileMenuIconShapePath.CubicTo(234.37f, 159.98f, 196.53f, 206.25f, 150f, 206.25f);
			profileMenuIconShapePath.Close();
			// The body's top edge curves down to y = 225 at the centre, leaving an 18.75-unit gap
			// below the chin at 206.25. Its bottom corners have a radius of about 28, and the
			// lines to 239.06 and 271.87 both lie on the bottom edge at y = 300.
			profileMenuIconShapePath.MoveTo(223.92f, 187.93f);
			profileMenuIconShapePath.CubicTo(205.17f, 210.75f, 178.98f, 225f, 150f, 225f);
			profileMenuIconShapePath.CubicTo(121.01f, 225f, 94.83f, 210.75f, 76.08f, 187.93f);
			profileMenuIconShapePath.CubicTo(33.43f, 192.1f, 0f, 228.15f, 0f, 271.87f);
			profileMenuIconShapePath.CubicTo(0f, 287.38f, 12.61f, 300f, 28.12f, 300f);
			profileMenuIconShapePath.LineTo(239.06f, 300f);
			profileMenuIconShapePath.LineTo(271.87f, 300f);
			profileMenuIconShapePath.CubicTo(287.38f, 300f, 300f, 287.38f, 300f, 271.87f);
			profileMenuIconShapePath.CubicTo(300f, 228.15f, 266.56f, 192.1f, 223.92f, 187.93f);
			profileMenuIconShapePath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			// The whole icon uses a single colour, so head and body can be told apart only by the
			// gap between them.
			paint.Color = new Android.Graphics.Color(menuIconColor);
			canvas.DrawPath(profileMenuIconShapePath, paint);

			canvas.Restore();
		}

		//// DrawLogoutMenuCanvas Method
		public static void DrawLogoutMenuCanvas(Canvas canvas, int logoutMenuIconColor)
		{
			// Draws into a 300 by 300 frame at the canvas origin with AspectFit, passing the one
			// colour straight through.
			DrawLogoutMenuCanvas(canvas, new RectF(0f, 0f, 300f, 300f), ResizingBehavior.AspectFit, logoutMenuIconColor);
		}
	}
}
