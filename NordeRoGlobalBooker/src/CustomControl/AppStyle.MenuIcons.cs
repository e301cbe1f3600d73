/*
 * Draws a set of filled vector icons onto an Android Canvas, all authored in a 300 by 300 design
 * space. Each full drawing method fits that space into a caller-supplied target frame through
 * ResizingBehaviorApply, builds its outline into a cached Path, fills it with a cached
 * anti-aliased Paint in the given color, and then restores the canvas. The short overloads only
 * forward to the full method with a fixed 300 by 300 frame at the origin and AspectFit. Every
 * drawing call rewrites the per-icon cache objects, so they carry no state from one call to the
 * next.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;


namespace NordeRo.GlobalBooker.CustomControl
{
    public partial class AppStyle
    {
        /// <summary>
        /// Fills the icon outline into targetFrame in the given color. It fits the design frame
        /// into targetFrame, maps the 300 by 300 path coordinates into the fitted frame with one
        /// translate and one scale, then fills four contours as one path. The caller's canvas
        /// matrix is the same on return, because the Save at the start is paired with the Restore
        /// at the end.
        /// </summary>
        public static void DrawLogoutMenuCanvas(Android.Graphics.Canvas canvas, Android.Graphics.RectF targetFrame, ResizingBehavior resizing, int logoutMenuIconColor)
        {
            // This Paint is held in the cache and reused on every call, so it is reset and
            // reconfigured below before it is drawn with.
            Paint Paint = CacheForLogoutMenuCanvas.Paint;

            // Saves the matrix so that the Translate and Scale below apply only to this icon and
            // are undone by the matching Restore.
            canvas.Save();

            var resizedFrame = CacheForLogoutMenuCanvas.ResizedFrame;
            // resizedFrame is read right after this call, so the call must leave in it the frame
            // that OriginalFrame is fitted to inside targetFrame under the chosen resizing.
            ResizingBehaviorApply(resizing, CacheForLogoutMenuCanvas.OriginalFrame, targetFrame, resizedFrame);
            // The translate comes before the scale, so the offset stays in canvas pixels and is
            // not scaled. If the two were swapped, the icon would move by a scaled amount.
            canvas.Translate(dx: resizedFrame.Left, dy: resizedFrame.Top);
            // Maps design units to pixels on each axis. If the fitted frame is 48 by 48, both
            // factors are 48 / 300 = 0.16, so the design point (150, 150) lands at (24, 24) from
            // the frame's top-left corner.
            canvas.Scale(sx: resizedFrame.Width() / 300f, sy: resizedFrame.Height() / 300f);

            var bezierRect = CacheForLogoutMenuCanvas.BezierRect;

            // These are the bounds of the path in design units. Its points reach x 0 and 300 and y
            // 3.68 and 296.31, so the shape is full width and slightly short of full height.
            bezierRect.Set(left:  0f, top: 3.68f, right: 300f, bottom: 296.31f);

            var bezierPath = CacheForLogoutMenuCanvas.BezierPath;
            // The path is a cached instance. Without this Reset, each call would add its contours
            // on top of those from the previous draw.
            bezierPath.Reset();

            // First contour: an inner outline that starts at (124.66, 138.6) and runs to a
            // rightmost point near (280, 150). Its top and bottom edges come back to x about 203
            // at y 140.28 and 160.03.
            bezierPath.MoveTo(x: 124.66f, y: 138.6f);
            bezierPath.LineTo(x: 202.75f, y: 63.15f);
            bezierPath.CubicTo(x1: 206.51f, y1: 59.38f, x2: 213.11f, y2: 59.36f, x3: 216.88f, y3: 63.15f);
            bezierPath.CubicTo(x1: 218.78f, y1: 65.03f, x2: 219.81f, y2: 67.54f, x3: 219.81f, y3: 70.2f);
            bezierPath.CubicTo(x1: 219.81f, y1: 72.86f, x2: 218.78f, y2: 75.37f, x3: 216.75f, y3: 77.39f);
            bezierPath.LineTo(x: 189.02f, y: 106.18f);
            bezierPath.CubicTo(x1: 185.25f, y1: 109.95f, x2: 183.19f, y2: 114.96f, x3: 183.19f, y3: 120.29f);
            bezierPath.CubicTo(x1: 183.19f, y1: 125.62f, x2: 185.25f, y2: 130.62f, x3: 188.97f, y3: 134.35f);
            bezierPath.CubicTo(x1: 192.75f, y1: 138.16f, x2: 197.79f, y2: 140.28f, x3: 203.16f, y3: 140.28f);
            bezierPath.LineTo(x: 270.03f, y: 140.28f);
            bezierPath.CubicTo(x1: 274.69f, y1: 140.28f, x2: 278.44f, y2: 143.54f, x3: 279.54f, y3: 147.78f);
            bezierPath.CubicTo(x1: 279.73f, y1: 148.57f, x2: 280.02f, y2: 149.31f, x3: 280.02f, y3: 150.15f);
            bezierPath.CubicTo(x1: 280.02f, y1: 150.41f, x2: 279.89f, y2: 150.64f, x3: 279.86f, y3: 150.89f);
            bezierPath.CubicTo(x1: 279.4f, y1: 155.99f, x2: 275.24f, y2: 160.03f, x3: 270.03f, y3: 160.03f);
            bezierPath.LineTo(x: 203.16f, y: 160.03f);
            bezierPath.CubicTo(x1: 197.79f, y1: 160.03f, x2: 192.75f, y2: 162.13f, x3: 189f, y3: 165.92f);
            bezierPath.CubicTo(x1: 185.25f, y1: 169.68f, x2: 183.19f, y2: 174.67f, x3: 183.19f, y3: 179.99f);
            bezierPath.CubicTo(x1: 183.19f, y1: 185.33f, x2: 185.25f, y2: 190.35f, x3: 188.9f, y3: 194f);
            bezierPath.LineTo(x: 216.88f, y: 223.04f);
            bezierPath.CubicTo(x1: 218.78f, y1: 224.93f, x2: 219.81f, y2: 227.44f, x3: 219.81f, y3: 230.1f);
            bezierPath.CubicTo(x1: 219.81f, y1: 232.75f, x2: 218.78f, y2: 235.26f, x3: 216.87f, y3: 237.16f);
            bezierPath.CubicTo(x1: 213.1f, y1: 240.92f, x2: 206.62f, y2: 241.03f, x3: 202.63f, y3: 237.03f);
            bezierPath.LineTo(x: 124.66f, y: 161.69f);
            bezierPath.CubicTo(x1: 124.4f, y1: 161.45f, x2: 124.13f, y2: 161.21f, x3: 123.86f, y3: 160.99f);
            bezierPath.CubicTo(x1: 121.3f, y1: 158f, x2: 119.91f, y2: 154.23f, x3: 119.91f, y3: 150.23f);
            bezierPath.CubicTo(x1: 119.91f, y1: 145.8f, x2: 121.64f, y2: 141.62f, x3: 124.66f, y3: 138.6f);
            bezierPath.Close();
            // Second contour: an outer outline around the first one that reaches x 300 at y
            // 150.15. It runs in the opposite direction to the first, so under either the winding
            // or the even-odd rule only the band between them is filled.
            bezierPath.MoveTo(x: 99.92f, y: 150.23f);
            bezierPath.CubicTo(x1: 99.92f, y1: 160.02f, x2: 103.73f, y2: 169.21f, x3: 110.66f, y3: 176.13f);
            bezierPath.CubicTo(x1: 111.08f, y1: 176.55f, x2: 111.54f, y2: 176.93f, x3: 112.02f, y3: 177.26f);
            bezierPath.LineTo(x: 188.63f, y: 251.28f);
            bezierPath.CubicTo(x1: 199.96f, y1: 262.59f, x2: 219.71f, y2: 262.59f, x3: 231.01f, y3: 251.28f);
            bezierPath.CubicTo(x1: 236.67f, y1: 245.62f, x2: 239.79f, y2: 238.1f, x3: 239.79f, y3: 230.1f);
            bezierPath.CubicTo(x1: 239.79f, y1: 222.09f, x2: 236.67f, y2: 214.57f, x3: 231.15f, y3: 209.04f);
            bezierPath.LineTo(x: 203.16f, y: 180.01f);
            bezierPath.LineTo(x: 270.02f, y: 180.01f);
            bezierPath.LineTo(x: 270.02f, y: 180.12f);
            bezierPath.CubicTo(x1: 286.56f, y1: 180.12f, x2: 300f, y2: 166.68f, x3: 300f, y3: 150.15f);
            bezierPath.CubicTo(x1: 300f, y1: 133.62f, x2: 286.56f, y2: 120.17f, x3: 270.02f, y3: 120.17f);
            bezierPath.LineTo(x: 270.02f, y: 120.29f);
            bezierPath.LineTo(x: 203.29f, y: 120.16f);
            bezierPath.LineTo(x: 231.01f, y: 91.39f);
            bezierPath.CubicTo(x1: 236.67f, y1: 85.73f, x2: 239.79f, y2: 78.2f, x3: 239.79f, y3: 70.2f);
            bezierPath.CubicTo(x1: 239.79f, y1: 62.2f, x2: 236.67f, y2: 54.67f, x3: 231.02f, y3: 49.02f);
            bezierPath.CubicTo(x1: 225.36f, y1: 43.36f, x2: 217.84f, y2: 40.24f, x3: 209.83f, y3: 40.24f);
            bezierPath.CubicTo(x1: 201.81f, y1: 40.24f, x2: 194.28f, y2: 43.36f, x3: 188.74f, y3: 48.9f);
            bezierPath.LineTo(x: 110.66f, y: 124.35f);
            bezierPath.CubicTo(x1: 103.73f, y1: 131.27f, x2: 99.92f, y2: 140.46f, x3: 99.92f, y3: 150.23f);
            bezierPath.Close();
            // Third contour: an inner outline whose left edge is at x 19.98, running from y 33.65
            // to 266.34, with a right edge that steps in to x 59.95 between y 93.6 and 206.39.
            bezierPath.MoveTo(x: 19.98f, y: 33.65f);
            bezierPath.CubicTo(x1: 19.98f, y1: 28.14f, x2: 24.46f, y2: 23.66f, x3: 29.98f, y3: 23.66f);
            bezierPath.LineTo(x: 109.91f, y: 23.66f);
            bezierPath.CubicTo(x1: 120.94f, y1: 23.66f, x2: 129.89f, y2: 32.63f, x3: 129.89f, y3: 43.65f);
            bezierPath.CubicTo(x1: 129.89f, y1: 54.66f, x2: 120.94f, y2: 63.63f, x3: 109.91f, y3: 63.63f);
            bezierPath.LineTo(x: 89.93f, y: 63.63f);
            bezierPath.CubicTo(x1: 73.4f, y1: 63.63f, x2: 59.95f, y2: 77.07f, x3: 59.95f, y3: 93.6f);
            bezierPath.LineTo(x: 59.95f, y: 206.39f);
            bezierPath.CubicTo(x1: 59.95f, y1: 222.92f, x2: 73.4f, y2: 236.37f, x3: 89.93f, y3: 236.37f);
            bezierPath.LineTo(x: 109.91f, y: 236.37f);
            bezierPath.CubicTo(x1: 120.94f, y1: 236.37f, x2: 129.89f, y2: 245.33f, x3: 129.89f, y3: 256.35f);
            bezierPath.CubicTo(x1: 129.89f, y1: 267.36f, x2: 120.94f, y2: 276.33f, x3: 109.91f, y3: 276.33f);
            bezierPath.LineTo(x: 29.98f, y: 276.33f);
            bezierPath.CubicTo(x1: 24.46f, y1: 276.33f, x2: 19.98f, y2: 271.85f, x3: 19.98f, y3: 266.34f);
            bezierPath.LineTo(x: 19.98f, y: 33.65f);
            bezierPath.Close();
            // Fourth contour: the matching outer outline, from x 0 out to 149.88 and from y 3.68
            // to 296.31. It runs opposite to the third contour, so only the band between them is
            // filled and the inside stays empty.
            bezierPath.MoveTo(x: 29.98f, y: 296.31f);
            bezierPath.LineTo(x: 109.91f, y: 296.31f);
            bezierPath.CubicTo(x1: 131.95f, y1: 296.31f, x2: 149.88f, y2: 278.39f, x3: 149.88f, y3: 256.35f);
            bezierPath.CubicTo(x1: 149.88f, y1: 234.31f, x2: 131.95f, y2: 216.38f, x3: 109.91f, y3: 216.38f);
            bezierPath.LineTo(x: 89.93f, y: 216.38f);
            bezierPath.CubicTo(x1: 84.41f, y1: 216.38f, x2: 79.93f, y2: 211.9f, x3: 79.93f, y3: 206.39f);
            bezierPath.LineTo(x: 79.93f, y: 93.6f);
            bezierPath.CubicTo(x1: 79.93f, y1: 88.09f, x2: 84.41f, y2: 83.62f, x3: 89.93f, y3: 83.62f);
            bezierPath.LineTo(x: 109.91f, y: 83.62f);
            bezierPath.CubicTo(x1: 131.95f, y1: 83.62f, x2: 149.88f, y2: 65.69f, x3: 149.88f, y3: 43.65f);
            bezierPath.CubicTo(x1: 149.88f, y1: 21.6f, x2: 131.95f, y2: 3.68f, x3: 109.91f, y3: 3.68f);
            bezierPath.LineTo(x: 29.98f, y: 3.68f);
            bezierPath.CubicTo(x1: 13.45f, y1: 3.68f, x2: 0f, y2: 17.12f, x3: 0f, y3: 33.65f);
            bezierPath.LineTo(x: 0f, y: 266.34f);
            bezierPath.CubicTo(x1: 0f, y1: 282.87f, x2: 13.45f, y2: 296.31f, x3: 29.98f, y3: 296.31f);
            bezierPath.Close();
            // Reset clears whatever the previous call left on the shared Paint before the flags,
            // style and color are set again.
            Paint.Reset();
            Paint.Flags = PaintFlags.AntiAlias;
            // Fill style paints the interior of the contours, so the bands formed by the contour
            // pairs are filled rather than stroked.
            Paint.SetStyle(Paint.Style.Fill);
            // The int color is converted through ColorWrapper into an Android Color. The icon
            // color therefore comes only from this argument and is never hard-coded.
            Paint.Color = (Android.Graphics.Color)(ColorWrapper)logoutMenuIconColor;
            canvas.DrawPath(path: bezierPath, paint: Paint);
            // Undoes the Translate and Scale so that later drawing on the same canvas uses the
            // caller's matrix.
            canvas.Restore();
        }

        /// <summary>
        /// Forwards with a fixed 300 by 300 target at the origin and AspectFit, which is the same
        /// size as the design space that the full method divides by.
        /// </summary>
        public static void DrawCallOperatorMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
        {
            DrawCallOperatorMenuIcon(canvas: canvas, targetFrame: new RectF(0f, 0f, 300f, 300f), resizing: ResizingBehavior.AspectFit, menuIconColor: menuIconColor);
        }

        /// <summary>
        /// Fills one closed outline into targetFrame in menuIconColor. It follows the same sequence
        /// as the other full drawing methods: save, fit the frame, translate and scale, rebuild the
        /// cached path, set up the cached paint, fill, restore.
        /// </summary>
        public static void DrawCallOperatorMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
            Paint Paint = CacheForCallOperatorMenuIcon.Paint;
            canvas.Save();

            var resizedFrame = CacheForCallOperatorMenuIcon.ResizedFrame;
            // resizedFrame is read right after this call, so the call must leave the fitted frame
            // in it.
            ResizingBehaviorApply(resizing, CacheForCallOperatorMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(dx: resizedFrame.Left, dy: resizedFrame.Top);
            // Each axis is scaled by its own fitted size divided by 300. A 60 by 30 fitted frame
            // would give factors of 0.2 and 0.1.
            canvas.Scale(sx: resizedFrame.Width() / 300f, sy: resizedFrame.Height() / 300f);

            var callOpeartoeMenuIconShapeRect = CacheForCallOperatorMenuIcon.CallOpeartoeMenuIconShapeRect;

            // These bounds cover the full design square. All path end points lie within x 0 to 300
            // and y 0 to 300.
            callOpeartoeMenuIconShapeRect.Set(left: 0f, top: 0f, right: 300f, bottom: 300f);

            var callOpeartoeMenuIconShapePath = CacheForCallOperatorMenuIcon.CallOpeartoeMenuIconShapePath;
            // The cached path is cleared so that only this call's contour is filled.
            callOpeartoeMenuIconShapePath.Reset();

            // A single closed contour with no inner outlines, so the fill rule does not change
            // what gets painted. It runs from (47.74, 300) around to (290.24, 24.3) and back.
            callOpeartoeMenuIconShapePath.MoveTo(x: 47.74f, y: 300.0f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 38.86f, y1: 300.0f, x2: 30.5f, y2: 296.54f, x3: 24.22f, y3: 290.27f);
            callOpeartoeMenuIconShapePath.LineTo(x: 15.79f, y: 281.83f);
            // The control point at x -21.01 lies outside the design square, but the curve itself
            // only comes to about x 0. At t = 0.3 its x is 0.343 * 15.79 - 3 * 0.49 * 0.3 * 21.01
            // + 3 * 0.7 * 0.09 * 8.58 + 0.027 * 83.16, which is about 0.02.
            callOpeartoeMenuIconShapePath.CubicTo(x1: -21.01f, y1: 245.04f, x2: 8.58f, y2: 157.8f, x3: 83.16f, y3: 83.23f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 134.52f, y1: 31.88f, x2: 194.02f, y2: 0.0f, x3: 238.46f, y3: 0.0f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 256.44f, y1: 0.0f, x2: 271.44f, y2: 5.49f, x3: 281.83f, y3: 15.88f);
            callOpeartoeMenuIconShapePath.LineTo(x: 290.24f, y: 24.3f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 296.54f, y1: 30.58f, x2: 300.0f, y2: 38.94f, x3: 300.0f, y3: 47.83f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 300.0f, y1: 56.71f, x2: 296.54f, y2: 65.07f, x3: 290.23f, y3: 71.34f);
            // This segment and the curve after it cut an inward notch near (233, 114) in the
            // upper-right part of the outline.
            callOpeartoeMenuIconShapePath.LineTo(x: 256.56f, y: 105.03f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 244.0f, y1: 117.6f, x2: 222.06f, y2: 117.58f, x3: 209.5f, y3: 105.03f);
            callOpeartoeMenuIconShapePath.LineTo(x: 201.08f, y: 96.6f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 198.37f, y1: 93.9f, x2: 194.89f, y2: 92.57f, x3: 190.45f, y3: 92.57f);
            // These curves carry the outline in toward (130.23, 130.27) and out again to (96.54,
            // 201.11), which forms the concave middle of the shape.
            callOpeartoeMenuIconShapePath.CubicTo(x1: 182.04f, y1: 92.57f, x2: 163.05f, y2: 97.47f, x3: 130.23f, y3: 130.27f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 91.69f, y1: 168.8f, x2: 87.56f, y2: 192.13f, x3: 96.54f, y3: 201.11f);
            callOpeartoeMenuIconShapePath.LineTo(x: 104.97f, y: 209.53f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 117.95f, y1: 222.52f, x2: 117.93f, y2: 243.62f, x3: 104.97f, y3: 256.57f);
            callOpeartoeMenuIconShapePath.LineTo(x: 71.28f, y: 290.26f);
            callOpeartoeMenuIconShapePath.CubicTo(x1: 64.99f, y1: 296.54f, x2: 56.63f, y2: 300.0f, x3: 47.74f, y3: 300.0f);
            callOpeartoeMenuIconShapePath.Close();
            // The shared Paint is reset first so that no style or flag from an earlier call is
            // carried into this fill.
            Paint.Reset();
            Paint.Flags = PaintFlags.AntiAlias;
            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = (Android.Graphics.Color)(ColorWrapper)menuIconColor;
            canvas.DrawPath(path: callOpeartoeMenuIconShapePath, paint: Paint);
            // The matrix is restored, so the caller's canvas is left as it was before the call.
            canvas.Restore();
        }

        /// <summary>
        /// Forwards with a fixed 300 by 300 target at the origin and AspectFit.
        /// </summary>
        public static void DrawAboutMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
        {
            DrawAboutMenuIcon(canvas: canvas, targetFrame: new RectF(0f, 0f, 300f, 300f), resizing: ResizingBehavior.AspectFit, menuIconColor: menuIconColor);
        }

        /// <summary>
        /// Fills two separate contours into targetFrame in menuIconColor. It follows the same fit,
        /// scale, build, fill and restore sequence as the other full drawing methods.
        /// </summary>
        public static void DrawAboutMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
            Paint Paint = CacheForAboutMenuIcon.Paint;

            canvas.Save();

            var resizedFrame = CacheForAboutMenuIcon.ResizedFrame;
            // resizedFrame is read right after this call, so the call must leave the fitted frame
            // in it.
            ResizingBehaviorApply(resizing, CacheForAboutMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(dx: resizedFrame.Left, dy: resizedFrame.Top);
            // The scale still divides by 300 on both axes even though the shape is only 138 units
            // wide. The drawing therefore keeps its design margins of 81 units on the left and on
            // the right.
            canvas.Scale(sx: resizedFrame.Width() / 300f, sy: resizedFrame.Height() / 300f);

            var bezierRect = CacheForAboutMenuIcon.BezierRect;

            // The bounds span x 81 to 219, which centres them on x 150 ((81 + 219) / 2), and y 0
            // to 300.
            bezierRect.Set(left: 81f, top: 0f, right: 219f, bottom: 300f);

            var bezierPath = CacheForAboutMenuIcon.BezierPath;
            // The cached path is cleared so that only this call's two contours are filled.
            bezierPath.Reset();

            // Lower contour: it spans y 105.22 to 300 and x 81 to 219. Its left tip is at (81,
            // 157.22) and its right tip at (219, 247.13).
            bezierPath.MoveTo(x: 124.62f, y: 300.0f);
            bezierPath.CubicTo(x1: 108.77f, y1: 300.0f, x2: 97.14f, y2: 290.22f, x3: 108.25f, y3: 247.15f);
            bezierPath.LineTo(x: 126.45f, y: 170.79f);
            bezierPath.CubicTo(x1: 129.62f, y1: 158.55f, x2: 130.14f, y2: 153.66f, x3: 126.45f, y3: 153.66f);
            bezierPath.CubicTo(x1: 121.68f, y1: 153.66f, x2: 101.1f, y2: 162.11f, x3: 88.92f, y3: 170.43f);
            bezierPath.LineTo(x: 81f, y: 157.22f);
            bezierPath.CubicTo(x1: 119.58f, y1: 124.44f, x2: 163.98f, y2: 105.22f, x3: 183.01f, y3: 105.22f);
            bezierPath.CubicTo(x1: 198.86f, y1: 105.22f, x2: 201.51f, y2: 124.29f, x3: 193.58f, y3: 153.66f);
            bezierPath.LineTo(x: 172.74f, y: 233.94f);
            bezierPath.CubicTo(x1: 169.04f, y1: 248.13f, x2: 170.63f, y2: 253.02f, x3: 174.32f, y3: 253.02f);
            bezierPath.CubicTo(x1: 179.08f, y1: 253.02f, x2: 194.68f, y2: 247.13f, x3: 210f, y3: 234.89f);
            bezierPath.LineTo(x: 219f, y: 247.13f);
            bezierPath.CubicTo(x1: 181.46f, y1: 285.29f, x2: 140.48f, y2: 300.0f, x3: 124.62f, y3: 300.0f);
            bezierPath.Close();
            // Upper contour: a closed round shape from x 146.83 to 216.61 and y 0 to 67.03. It
            // does not overlap the lower contour, so each one is filled on its own whatever the
            // fill rule.
            bezierPath.MoveTo(x: 186.48f, y: 0.0f);
            bezierPath.CubicTo(x1: 206.58f, y1: 0.0f, x2: 216.61f, y2: 13.69f, x3: 216.61f, y3: 29.37f);
            bezierPath.CubicTo(x1: 216.61f, y1: 48.93f, x2: 199.17f, y2: 67.03f, x3: 176.45f, y3: 67.03f);
            bezierPath.CubicTo(x1: 157.4f, y1: 67.03f, x2: 146.3f, y2: 55.78f, x3: 146.83f, y3: 37.19f);
            bezierPath.CubicTo(x1: 146.83f, y1: 21.53f, x2: 160.04f, y2: 0.0f, x3: 186.48f, y3: 0.0f);
            bezierPath.Close();
            // The shared Paint is reconfigured from a clean state before it fills.
            Paint.Reset();
            Paint.Flags = PaintFlags.AntiAlias;
            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = (Android.Graphics.Color)(ColorWrapper)menuIconColor;
            canvas.DrawPath(path: bezierPath, paint: Paint);
            // The matrix is restored to the caller's state.
            canvas.Restore();
        }

        /// <summary>
        /// Forwards with a fixed 300 by 300 target at the origin and AspectFit.
        /// </summary>
        public static void DrawFavouritesMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
        {
            DrawFavouritesMenuIcon(canvas: canvas, targetFrame: new RectF(0f, 0f, 300f, 300f), resizing: ResizingBehavior.AspectFit, menuIconColor: menuIconColor);
        }

        /// <summary>
        /// Fills four contours into targetFrame in menuIconColor. It follows the same fit, scale,
        /// build, fill and restore sequence as the other full drawing methods.
        /// </summary>
        public static void DrawFavouritesMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
            Paint Paint = CacheForFavouritesMenuIcon.Paint;
            canvas.Save();

            var resizedFrame = CacheForFavouritesMenuIcon.ResizedFrame;
            // resizedFrame is read right after this call, so the call must leave the fitted frame
            // in it.
            ResizingBehaviorApply(resizing, CacheForFavouritesMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(dx: resizedFrame.Left, dy: resizedFrame.Top);
            canvas.Scale(sx: resizedFrame.Width() / 300f, sy: resizedFrame.Height() / 300f);

            var favouritesShapeRect = CacheForFavouritesMenuIcon.FavouritesShapeRect;

            // The bounds span the full width and y 8.4 to 291.6, matching the top of the main
            // outline at y 8.4 and its lowest point at (150, 291.6).
            favouritesShapeRect.Set(left: 0f, top: 8.4f, right: 300f, bottom: 291.6f);

            var favouritesShapePath = CacheForFavouritesMenuIcon.FavouritesShapePath;
            // The cached path is cleared so that only this call's contours are filled.
            favouritesShapePath.Reset();

            // A tiny closed contour that lies entirely within about half a unit of (150, 33.9),
            // where the main outline below dips to its centre point.
            favouritesShapePath.MoveTo(x: 150f, y: 33.93f);
            favouritesShapePath.CubicTo(x1: 150f, y1: 33.93f, x2: 150.14f, y2: 33.74f, x3: 150.36f, y3: 33.45f);
            favouritesShapePath.CubicTo(x1: 150.23f, y1: 33.59f, x2: 150.1f, y2: 33.74f, x3: 149.96f, y3: 33.89f);
            favouritesShapePath.CubicTo(x1: 149.97f, y1: 33.89f, x2: 150f, y2: 33.93f, x3: 150f, y3: 33.93f);
            favouritesShapePath.Close();
            // Main outline: from (213.95, 8.4) it runs left to the centre dip at about (150,
            // 33.9), out to x 0 at y 95.45, down to (150, 291.6), and up to x 300 at y 95.45. Its
            // left and right halves mirror each other about x 150.
            favouritesShapePath.MoveTo(x: 213.95f, y: 8.4f);
            favouritesShapePath.CubicTo(x1: 190.65f, y1: 8.4f, x2: 174.65f, y2: 14.8f, x3: 164.48f, y3: 21.2f);
            favouritesShapePath.CubicTo(x1: 164.19f, y1: 21.46f, x2: 163.91f, y2: 21.74f, x3: 163.58f, y3: 21.97f);
            favouritesShapePath.CubicTo(x1: 158.4f, y1: 25.58f, x2: 154.09f, y2: 29.47f, x3: 150.36f, y3: 33.45f);
            favouritesShapePath.CubicTo(x1: 150.14f, y1: 33.74f, x2: 150f, y2: 33.93f, x3: 150f, y3: 33.93f);
            favouritesShapePath.CubicTo(x1: 150f, y1: 33.93f, x2: 149.97f, y2: 33.89f, x3: 149.96f, y3: 33.89f);
            // Here the outline turns down from about (150, 34) to (120, 98) and comes back up to
            // (134.03, 20.33) before it goes on to the left. This makes an inward fold in the
            // outline.
            favouritesShapePath.CubicTo(x1: 128.13f, y1: 57.6f, x2: 129.67f, y2: 85.19f, x3: 129.76f, y3: 86.54f);
            favouritesShapePath.CubicTo(x1: 130.17f, y1: 92.28f, x2: 125.85f, y2: 97.29f, x3: 120.11f, y3: 97.72f);
            favouritesShapePath.CubicTo(x1: 119.84f, y1: 97.74f, x2: 119.58f, y2: 97.75f, x3: 119.31f, y3: 97.75f);
            favouritesShapePath.CubicTo(x1: 113.91f, y1: 97.75f, x2: 109.34f, y2: 93.63f, x3: 108.9f, y3: 88.17f);
            favouritesShapePath.CubicTo(x1: 108.76f, y1: 86.41f, x2: 106.41f, y2: 50.77f, x3: 134.03f, y3: 20.33f);
            favouritesShapePath.CubicTo(x1: 123.81f, y1: 14.24f, x2: 108.29f, y2: 8.4f, x3: 86.04f, y3: 8.4f);
            favouritesShapePath.CubicTo(x1: 38.95f, y1: 8.4f, x2: 0f, y2: 37.61f, x3: 0f, y3: 95.45f);
            favouritesShapePath.CubicTo(x1: 0f, y1: 218.48f, x2: 150f, y2: 291.6f, x3: 150f, y3: 291.6f);
            favouritesShapePath.CubicTo(x1: 150f, y1: 291.6f, x2: 300f, y2: 218.48f, x3: 300f, y3: 95.45f);
            favouritesShapePath.CubicTo(x1: 300f, y1: 37.61f, x2: 261.05f, y2: 8.4f, x3: 213.95f, y3: 8.4f);
            favouritesShapePath.Close();
            // A crescent-shaped contour inside the main outline, spanning x 205.85 to 280.79 and y
            // 26.41 to 97.77. It runs opposite to the main outline, so the area it encloses is
            // left unfilled.
            favouritesShapePath.MoveTo(x: 270.98f, y: 97.76f);
            favouritesShapePath.CubicTo(x1: 270.77f, y1: 97.77f, x2: 270.55f, y2: 97.77f, x3: 270.33f, y3: 97.77f);
            favouritesShapePath.CubicTo(x1: 264.85f, y1: 97.77f, x2: 260.24f, y2: 93.51f, x3: 259.9f, y3: 87.97f);
            favouritesShapePath.CubicTo(x1: 257.61f, y1: 50.4f, x2: 217.36f, y2: 47.38f, x3: 215.64f, y3: 47.27f);
            favouritesShapePath.CubicTo(x1: 209.89f, y1: 46.9f, x2: 205.5f, y2: 41.95f, x3: 205.85f, y3: 36.21f);
            favouritesShapePath.CubicTo(x1: 206.2f, y1: 30.46f, x2: 211.11f, y2: 26.08f, x3: 216.87f, y3: 26.41f);
            favouritesShapePath.CubicTo(x1: 237.78f, y1: 27.6f, x2: 278.04f, y2: 41.72f, x3: 280.79f, y3: 86.69f);
            favouritesShapePath.CubicTo(x1: 281.15f, y1: 92.45f, x2: 276.75f, y2: 97.41f, x3: 270.98f, y3: 97.76f);
            favouritesShapePath.Close();
            // A small closed contour between (150.36, 33.45) and (164.48, 21.2), along the edge
            // near the centre dip of the main outline.
            favouritesShapePath.MoveTo(x: 150.36f, y: 33.45f);
            favouritesShapePath.CubicTo(x1: 154.09f, y1: 29.47f, x2: 158.4f, y2: 25.58f, x3: 163.58f, y3: 21.97f);
            favouritesShapePath.CubicTo(x1: 163.91f, y1: 21.74f, x2: 164.19f, y2: 21.46f, x3: 164.48f, y3: 21.2f);
            favouritesShapePath.CubicTo(x1: 155.93f, y1: 26.58f, x2: 151.53f, y2: 31.9f, x3: 150.36f, y3: 33.45f);
            favouritesShapePath.Close();
            // The shared Paint is reset, then set to anti-aliased fill in the given color.
            Paint.Reset();
            Paint.Flags = PaintFlags.AntiAlias;
            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = (Android.Graphics.Color)(ColorWrapper)menuIconColor;
            canvas.DrawPath(path: favouritesShapePath, paint: Paint);
            // The matrix is restored to the caller's state.
            canvas.Restore();
        }

        /// <summary>
        /// Forwards with a fixed 300 by 300 target at the origin and AspectFit.
        /// </summary>
        public static void DrawSettingsMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
        {
            DrawSettingsMenuIcon(canvas: canvas, targetFrame: new RectF(0f, 0f, 300f, 300f), resizing: ResizingBehavior.AspectFit, menuIconColor: menuIconColor);
        }

        /// <summary>
        /// Fills five nested contours centred on about (150, 150) into targetFrame in
        /// menuIconColor. It follows the same fit, scale, build, fill and restore sequence as the
        /// other full drawing methods.
        /// </summary>
        public static void DrawSettingsMenuIcon(Android.Graphics.Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
            Paint Paint = CacheForSettingsMenuIcon.Paint;
            canvas.Save();

            var resizedFrame = CacheForSettingsMenuIcon.ResizedFrame;
            // resizedFrame is read right after this call, so the call must leave the fitted frame
            // in it.
            ResizingBehaviorApply(resizing, CacheForSettingsMenuIcon.OriginalFrame, targetFrame, resizedFrame);
            canvas.Translate(dx: resizedFrame.Left, dy: resizedFrame.Top);
            canvas.Scale(sx: resizedFrame.Width() / 300f, sy: resizedFrame.Height() / 300f);

            var settingMenuIconShapeRect = CacheForSettingsMenuIcon.SettingMenuIconShapeRect;

            // The bounds are the full design square. Control points at -0.37 and 300.37 fall just
            // outside it, but the curves they shape start and end inside it.
            settingMenuIconShapeRect.Set(left: 0f, top: 0f, right: 300f, bottom: 300f);

            var settingMenuIconShapePath = CacheForSettingsMenuIcon.SettingMenuIconShapePath;
            // The cached path is cleared so that only this call's five contours are filled.
            settingMenuIconShapePath.Reset();

            // Outer outline: an alternating series of outward lobes and inward scallops, such as
            // the dip from x 291.82 in to 268.32 at y 150. It is drawn right side first, moving
            // upward, then along the top toward the left.
            settingMenuIconShapePath.MoveTo(x: 291.82f, y: 176.54f);
            settingMenuIconShapePath.CubicTo(x1: 278.42f, y1: 174.81f, x2: 268.32f, y2: 163.4f, x3: 268.32f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 268.32f, y1: 136.6f, x2: 278.42f, y2: 125.18f, x3: 291.82f, y3: 123.46f);
            settingMenuIconShapePath.CubicTo(x1: 294.48f, y1: 123.11f, x2: 296.87f, y2: 121.64f, x3: 298.38f, y3: 119.43f);
            settingMenuIconShapePath.CubicTo(x1: 299.89f, y1: 117.2f, x2: 300.37f, y2: 114.44f, x3: 299.71f, y3: 111.84f);
            settingMenuIconShapePath.CubicTo(x1: 296.07f, y1: 97.51f, x2: 290.4f, y2: 83.81f, x3: 282.84f, y3: 71.12f);
            settingMenuIconShapePath.CubicTo(x1: 281.46f, y1: 68.81f, x2: 279.18f, y2: 67.2f, x3: 276.54f, y3: 66.69f);
            settingMenuIconShapePath.CubicTo(x1: 273.88f, y1: 66.2f, x2: 271.17f, y2: 66.84f, x3: 269.04f, y3: 68.49f);
            settingMenuIconShapePath.CubicTo(x1: 258.7f, y1: 76.48f, x2: 242.92f, y2: 75.58f, x3: 233.67f, y3: 66.33f);
            settingMenuIconShapePath.CubicTo(x1: 224.18f, y1: 56.85f, x2: 223.25f, y2: 41.64f, x3: 231.51f, y3: 30.95f);
            settingMenuIconShapePath.CubicTo(x1: 233.15f, y1: 28.84f, x2: 233.81f, y2: 26.11f, x3: 233.3f, y3: 23.47f);
            settingMenuIconShapePath.CubicTo(x1: 232.8f, y1: 20.83f, x2: 231.2f, y2: 18.53f, x3: 228.89f, y3: 17.16f);
            settingMenuIconShapePath.CubicTo(x1: 216.22f, y1: 9.61f, x2: 202.52f, y2: 3.94f, x3: 188.16f, y3: 0.29f);
            settingMenuIconShapePath.CubicTo(x1: 185.54f, y1: -0.37f, x2: 182.79f, y2: 0.12f, x3: 180.58f, y3: 1.62f);
            settingMenuIconShapePath.CubicTo(x1: 178.35f, y1: 3.13f, x2: 176.88f, y2: 5.52f, x3: 176.54f, y3: 8.18f);
            settingMenuIconShapePath.CubicTo(x1: 174.82f, y1: 21.57f, x2: 163.4f, y2: 31.67f, x3: 149.99f, y3: 31.67f);
            settingMenuIconShapePath.CubicTo(x1: 136.58f, y1: 31.67f, x2: 125.18f, y2: 21.57f, x3: 123.47f, y3: 8.19f);
            settingMenuIconShapePath.CubicTo(x1: 123.11f, y1: 5.52f, x2: 121.65f, y2: 3.13f, x3: 119.43f, y3: 1.62f);
            settingMenuIconShapePath.CubicTo(x1: 117.21f, y1: 0.12f, x2: 114.46f, y2: -0.36f, x3: 111.85f, y3: 0.29f);
            settingMenuIconShapePath.CubicTo(x1: 97.48f, y1: 3.94f, x2: 83.78f, y2: 9.61f, x3: 71.11f, y3: 17.16f);
            settingMenuIconShapePath.CubicTo(x1: 68.8f, y1: 18.53f, x2: 67.19f, y2: 20.83f, x3: 66.69f, y3: 23.47f);
            settingMenuIconShapePath.CubicTo(x1: 66.19f, y1: 26.11f, x2: 66.85f, y2: 28.84f, x3: 68.48f, y3: 30.95f);
            settingMenuIconShapePath.CubicTo(x1: 76.74f, y1: 41.64f, x2: 75.83f, y2: 56.85f, x3: 66.34f, y3: 66.34f);
            settingMenuIconShapePath.CubicTo(x1: 57.09f, y1: 75.57f, x2: 41.31f, y2: 76.49f, x3: 30.95f, y3: 68.49f);
            settingMenuIconShapePath.CubicTo(x1: 28.83f, y1: 66.85f, x2: 26.11f, y2: 66.22f, x3: 23.46f, y3: 66.69f);
            settingMenuIconShapePath.CubicTo(x1: 20.82f, y1: 67.2f, x2: 18.53f, y2: 68.81f, x3: 17.15f, y3: 71.12f);
            // In the corners the outline reaches its extremes at points such as (0.29, 111.85) and
            // (111.85, 0.29). These lie just inside the square, and the short curves that follow
            // round off each lobe.
            settingMenuIconShapePath.CubicTo(x1: 9.59f, y1: 83.83f, x2: 3.92f, y2: 97.54f, x3: 0.29f, y3: 111.85f);
            settingMenuIconShapePath.CubicTo(x1: -0.37f, y1: 114.45f, x2: 0.12f, y2: 117.21f, x3: 1.62f, y3: 119.43f);
            settingMenuIconShapePath.CubicTo(x1: 3.14f, y1: 121.64f, x2: 5.53f, y2: 123.11f, x3: 8.19f, y3: 123.46f);
            settingMenuIconShapePath.CubicTo(x1: 21.58f, y1: 125.18f, x2: 31.68f, y2: 136.6f, x3: 31.68f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 31.68f, y1: 163.4f, x2: 21.58f, y2: 174.81f, x3: 8.19f, y3: 176.54f);
            settingMenuIconShapePath.CubicTo(x1: 5.53f, y1: 176.88f, x2: 3.14f, y2: 178.35f, x3: 1.62f, y3: 180.56f);
            settingMenuIconShapePath.CubicTo(x1: 0.12f, y1: 182.79f, x2: -0.37f, y2: 185.55f, x3: 0.29f, y3: 188.15f);
            settingMenuIconShapePath.CubicTo(x1: 3.92f, y1: 202.47f, x2: 9.59f, y2: 216.17f, x3: 17.15f, y3: 228.88f);
            settingMenuIconShapePath.CubicTo(x1: 18.53f, y1: 231.19f, x2: 20.82f, y2: 232.8f, x3: 23.46f, y3: 233.31f);
            settingMenuIconShapePath.CubicTo(x1: 26.09f, y1: 233.78f, x2: 28.83f, y2: 233.15f, x3: 30.94f, y3: 231.52f);
            settingMenuIconShapePath.CubicTo(x1: 41.34f, y1: 223.52f, x2: 57.1f, y2: 224.44f, x3: 66.33f, y3: 233.66f);
            settingMenuIconShapePath.CubicTo(x1: 75.82f, y1: 243.15f, x2: 76.74f, y2: 258.35f, x3: 68.48f, y3: 269.05f);
            settingMenuIconShapePath.CubicTo(x1: 66.85f, y1: 271.17f, x2: 66.2f, y2: 273.9f, x3: 66.7f, y3: 276.54f);
            settingMenuIconShapePath.CubicTo(x1: 67.2f, y1: 279.17f, x2: 68.81f, y2: 281.47f, x3: 71.11f, y3: 282.84f);
            settingMenuIconShapePath.CubicTo(x1: 83.8f, y1: 290.38f, x2: 97.5f, y2: 296.05f, x3: 111.85f, y3: 299.71f);
            settingMenuIconShapePath.CubicTo(x1: 112.61f, y1: 299.9f, x2: 113.39f, y2: 300.0f, x3: 114.16f, y3: 300.0f);
            settingMenuIconShapePath.CubicTo(x1: 116.02f, y1: 300.0f, x2: 117.86f, y2: 299.44f, x3: 119.43f, y3: 298.37f);
            settingMenuIconShapePath.CubicTo(x1: 121.65f, y1: 296.86f, x2: 123.11f, y2: 294.47f, x3: 123.47f, y3: 291.81f);
            settingMenuIconShapePath.CubicTo(x1: 125.18f, y1: 278.42f, x2: 136.58f, y2: 268.32f, x3: 149.99f, y3: 268.32f);
            settingMenuIconShapePath.CubicTo(x1: 163.4f, y1: 268.32f, x2: 174.82f, y2: 278.42f, x3: 176.54f, y3: 291.81f);
            settingMenuIconShapePath.CubicTo(x1: 176.88f, y1: 294.48f, x2: 178.35f, y2: 296.87f, x3: 180.58f, y3: 298.37f);
            settingMenuIconShapePath.CubicTo(x1: 182.79f, y1: 299.9f, x2: 185.54f, y2: 300.37f, x3: 188.16f, y3: 299.71f);
            settingMenuIconShapePath.CubicTo(x1: 202.5f, y1: 296.05f, x2: 216.2f, y2: 290.38f, x3: 228.88f, y3: 282.84f);
            settingMenuIconShapePath.CubicTo(x1: 231.18f, y1: 281.47f, x2: 232.79f, y2: 279.18f, x3: 233.29f, y3: 276.54f);
            settingMenuIconShapePath.CubicTo(x1: 233.8f, y1: 273.9f, x2: 233.15f, y2: 271.18f, x3: 231.51f, y3: 269.06f);
            settingMenuIconShapePath.CubicTo(x1: 223.26f, y1: 258.35f, x2: 224.2f, y2: 243.15f, x3: 233.67f, y3: 233.67f);
            settingMenuIconShapePath.CubicTo(x1: 242.93f, y1: 224.43f, x2: 258.69f, y2: 223.53f, x3: 269.05f, y3: 231.52f);
            settingMenuIconShapePath.CubicTo(x1: 271.17f, y1: 233.16f, x2: 273.9f, y2: 233.81f, x3: 276.54f, y3: 233.31f);
            settingMenuIconShapePath.CubicTo(x1: 279.18f, y1: 232.8f, x2: 281.46f, y2: 231.19f, x3: 282.84f, y3: 228.88f);
            settingMenuIconShapePath.CubicTo(x1: 290.4f, y1: 216.18f, x2: 296.07f, y2: 202.48f, x3: 299.71f, y3: 188.15f);
            settingMenuIconShapePath.CubicTo(x1: 300.37f, y1: 185.55f, x2: 299.89f, y2: 182.79f, x3: 298.38f, y3: 180.57f);
            settingMenuIconShapePath.CubicTo(x1: 296.87f, y1: 178.35f, x2: 294.48f, y2: 176.88f, x3: 291.82f, y3: 176.54f);
            settingMenuIconShapePath.Close();
            // Circle of radius about 81.4 (231.4 - 150), drawn in the opposite direction to the
            // outer outline. This leaves an empty ring inside the outer band.
            settingMenuIconShapePath.MoveTo(x: 149.99f, y: 231.4f);
            settingMenuIconShapePath.CubicTo(x1: 105.11f, y1: 231.4f, x2: 68.6f, y2: 194.88f, x3: 68.6f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 68.6f, y1: 105.11f, x2: 105.11f, y2: 68.59f, x3: 149.99f, y3: 68.59f);
            settingMenuIconShapePath.CubicTo(x1: 194.88f, y1: 68.59f, x2: 231.4f, y2: 105.11f, x3: 231.4f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 231.4f, y1: 194.88f, x2: 194.88f, y2: 231.4f, x3: 149.99f, y3: 231.4f);
            settingMenuIconShapePath.Close();
            // Circle of radius about 62.65 (150 - 87.35), drawn in the opposite direction to the
            // previous circle. Each new circle flips direction, so the filled and empty areas
            // alternate.
            settingMenuIconShapePath.MoveTo(x: 149.99f, y: 87.35f);
            settingMenuIconShapePath.CubicTo(x1: 115.46f, y1: 87.35f, x2: 87.36f, y2: 115.46f, x3: 87.36f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 87.36f, y1: 184.54f, x2: 115.46f, y2: 212.64f, x3: 149.99f, y3: 212.64f);
            settingMenuIconShapePath.CubicTo(x1: 184.54f, y1: 212.64f, x2: 212.63f, y2: 184.54f, x3: 212.63f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 212.63f, y1: 115.46f, x2: 184.54f, y2: 87.35f, x3: 149.99f, y3: 87.35f);
            settingMenuIconShapePath.Close();
            // Circle of radius about 44.5 (194.48 - 149.99), the inner edge of the filled band
            // that starts at radius 62.65. With the alternating directions, the band from 44.5 to
            // 62.65 is filled and the band from 62.65 to 81.4 is empty.
            settingMenuIconShapePath.MoveTo(x: 149.99f, y: 194.48f);
            settingMenuIconShapePath.CubicTo(x1: 125.47f, y1: 194.48f, x2: 105.52f, y2: 174.53f, x3: 105.52f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 105.52f, y1: 125.47f, x2: 125.47f, y2: 105.51f, x3: 149.99f, y3: 105.51f);
            settingMenuIconShapePath.CubicTo(x1: 174.52f, y1: 105.51f, x2: 194.48f, y2: 125.47f, x3: 194.48f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 194.48f, y1: 174.53f, x2: 174.52f, y2: 194.48f, x3: 149.99f, y3: 194.48f);
            settingMenuIconShapePath.Close();
            // Innermost circle of radius about 17.55 (149.99 - 132.45). It lies inside the empty
            // band that runs from radius 17.55 to 44.5, so it is drawn as a solid disk at the
            // centre.
            settingMenuIconShapePath.MoveTo(x: 149.99f, y: 132.45f);
            settingMenuIconShapePath.CubicTo(x1: 140.3f, y1: 132.45f, x2: 132.44f, y2: 140.31f, x3: 132.44f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 132.44f, y1: 159.69f, x2: 140.3f, y2: 167.56f, x3: 149.99f, y3: 167.56f);
            settingMenuIconShapePath.CubicTo(x1: 159.69f, y1: 167.56f, x2: 167.55f, y2: 159.69f, x3: 167.55f, y3: 150f);
            settingMenuIconShapePath.CubicTo(x1: 167.55f, y1: 140.31f, x2: 159.69f, y2: 132.45f, x3: 149.99f, y3: 132.45f);
            settingMenuIconShapePath.Close();
            // The shared Paint is reset, then set to anti-aliased fill in the given color.
            Paint.Reset();
            Paint.Flags = PaintFlags.AntiAlias;
            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = (Android.Graphics.Color)(ColorWrapper)menuIconColor;
            canvas.DrawPath(path: settingMenuIconShapePath, paint: Paint);
            // The matrix is restored to the caller's state.
            canvas.Restore();
        }

        /// <summary>
        /// Forwards with a fixed 300 by 300 target at the origin and AspectFit, passing the color
        /// through unchanged.
        /// </summary>
        public static void DrawPromocodeMenuIcon(Android.Graphics.Canvas canvas, int menuIconColor)
        {
            DrawPromocodeMenuIcon(canvas: canvas, targetFrame: new RectF(0f, 0f, 300f, 300f), resizing: ResizingBehavior.AspectFit, menuIconColor: menuIconColor);
        }
    }
}
