/*
 * Draws a set of fixed vector shapes onto an Android Canvas as static methods of a partial class:
 * a filled circle, a dark disc with a light multi-contour figure, left and right chevrons, a disc
 * with centred count text, a banner with a downward notch, a gradient-filled marker, a rounded
 * button with a logo outline, and a disc with two letter outlines. Most shapes come as a pair: a
 * short overload that supplies a default frame and AspectFit, and a full overload that does the
 * work. The full overload saves the canvas and gets a fitted frame from ResizingBehaviorApply. It
 * then translates and scales so that hard-coded design coordinates land in that frame, rebuilds
 * paths in cached objects, fills them with a freshly reset Paint and restores the canvas. The
 * Paint, RectF and Path objects come from per-shape caches reached through the type, so every call
 * resets them before reuse; DrawTopView skips the fitting step and draws in raw canvas
 * coordinates.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using NordeRo.GlobalBooker;
using Newtonsoft.Json;
using Realms;
using System;

namespace NordeRo.GlobalBooker.CustomControl
{
    public partial class AppStyle
    {
        //----------------------------------------------------------------------------------------------------
        //PaintCode Convert to Android C# Code
        //----------------------------------------------------------------------------------------------------
        public static void DrawCircleView(Canvas canvas, int fillColor)
        {
        // The default frame is the circle's design size of 30 by 30, so with AspectFit the shape
        // is drawn at its design size from the canvas origin.
        DrawCircleView(canvas, new RectF(0, 0, 30, 30), ResizingBehavior.AspectFit, fillColor);
        }
        //CircleView
        public static void DrawCircleView(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        // The Paint is taken from a per-shape cache rather than allocated, so it still carries
        // settings from the previous call until the Reset further down.
        Paint paint = AppStyle.CacheForCircleView.Paint;

        // Saving here pairs with the Restore at the end, so the translate and scale below do not
        // leak into the caller's later drawing on the same canvas.
        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForCircleView.ResizedFrame; 
        // The fitted frame is written into the cached ResizedFrame instance passed as the last
        // argument, and the lines below read it back from that same object.
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForCircleView.OriginalFrame,
        targetFrame,
        resizedFrame);
        // Moving the origin to the fitted frame and scaling by fitted size over design size maps
        // design coordinates onto it; a fitted frame of 60 by 60 gives a scale of 60 / 30 = 2, so
        // the 30 by 30 oval fills 60 by 60 pixels.
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        canvas.Scale(
        (float)(resizedFrame.Width() / 30),
        (float)(resizedFrame.Height() / 30));

        // Oval Drawing
        RectF ovalRect = AppStyle.CacheForCircleView.OvalRect; 
        ovalRect.Set(0, 0, 30, 30);
        Path ovalPath = AppStyle.CacheForCircleView.OvalPath; 
        // The cached path would otherwise keep the oval added on the previous call and gain a
        // second contour each time.
        ovalPath.Reset();
        ovalPath.AddOval(ovalRect, Path.Direction.Cw);

        // Reset clears any shader, style or colour left by another drawing that shares this cached
        // Paint, so only the settings below apply.
        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor;
        canvas.DrawPath(ovalPath, paint);
        // This Restore undoes both the translate and the scale made after the Save above.
        canvas.Restore();

        }
        //DrawMapAccessory
        public static void DrawMapAccessory(Canvas canvas)
        {
            // The 300 by 300 default matches the divisor used in the scale step of the full
            // overload, so with AspectFit the shape is drawn at design size.
            DrawMapAccessory(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit);
        }
        public static void DrawMapAccessory(Canvas canvas, RectF targetFrame, ResizingBehavior resizing)
        {
            Paint paint = CacheForMapAccessory.Paint;

            // Both colours are fixed here rather than passed in: an opaque white for the inner
            // figure and an opaque dark grey for the backing disc.
            int fillColor = (int)Color.Argb(255, 255, 255, 255);
            int fillColor2 = (int)Color.Argb(255, 26, 24, 24);

            canvas.Save();

            RectF resizedFrame = CacheForMapAccessory.ResizedFrame;
            ResizingBehaviorApply(
                resizing,
                CacheForMapAccessory.OriginalFrame,
                targetFrame,
                resizedFrame);
            // The fitted frame is scaled against the 300 design units; a 150 by 150 fitted frame
            // gives 0.5, so the disc inset at 5 to 295 spans 2.5 to 147.5 pixels.
            canvas.Translate(resizedFrame.Left, (float)resizedFrame.Top);
            canvas.Scale(
                (float)(resizedFrame.Width() / 300),
                (float)(resizedFrame.Height() / 300));

            RectF ovalRect = CacheForMapAccessory.OvalRect;
            // The 5-unit inset on each side keeps the anti-aliased edge of the disc inside the
            // 300-unit frame.
            ovalRect.Set(5, 5, 295, 295);
            Path ovalPath = CacheForMapAccessory.OvalPath;
            ovalPath.Reset();
            ovalPath.AddOval(ovalRect, Path.Direction.Cw);

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor2;
        // The disc is filled first so the light figure drawn next paints over it.
        canvas.DrawPath(ovalPath, paint);

        // BezierDrawing
        RectF eyeRect = CacheForMapAccessory.EyeRect;
        // This rect records the figure's bounds in design units; the path below is built from
        // explicit points.
        eyeRect.Set(54.2f, 95.74f, 245.8f, 204.26f);
        Path eyePath = CacheForMapAccessory.EyePath;
        eyePath.Reset();
        // The figure is five closed contours added to one path, and the cached path's fill type is
        // never set here. Whether the inner contours show as holes or as solid areas therefore
        // depends on their winding direction relative to the outer ones.
        eyePath.MoveTo(227.7f, 149.6f);
        eyePath.CubicTo(179.2f, 94.9f, 117.7f, 95.2f, 72.6f, 150.3f);
        eyePath.CubicTo(121.2f, 205.1f, 182.6f, 204.8f, 227.7f, 149.6f);
        eyePath.Close();
        // This contour spans 54.2 to 245.8 horizontally, the widest of the five, and encloses the
        // narrower contour above.
        eyePath.MoveTo(54.2f, 150.0f);
        eyePath.CubicTo(114.3f, 77.6f, 187.7f, 77.8f, 245.8f, 149.7f);
        eyePath.CubicTo(189.6f, 222.1f, 115.6f, 222.7f, 54.2f, 150.0f);
        eyePath.Close();
        // These three contours are nested rings centred near 150, 150 with radii of about 21, 36
        // and 11.6 units.
        eyePath.MoveTo(148.7f, 170.8f);
        eyePath.CubicTo(137.8f, 170.2f, 129.0f, 160.9f, 129.0f, 150.0f);
        eyePath.CubicTo(129.1f, 138.6f, 138.8f, 129.1f, 150.2f, 129.4f);
        eyePath.CubicTo(161.7f, 129.7f, 170.9f, 139.5f, 170.5f, 150.9f);
        eyePath.CubicTo(170.1f, 162.3f, 160.1f, 171.4f, 148.7f, 170.8f);
        eyePath.Close();
        eyePath.MoveTo(150.8f, 114.4f);
        eyePath.CubicTo(131.1f, 114.0f, 114.5f, 130.1f, 114.4f, 149.8f);
        eyePath.CubicTo(114.3f, 168.5f, 129.3f, 184.5f, 148.1f, 185.5f);
        eyePath.CubicTo(167.7f, 186.6f, 184.9f, 170.9f, 185.7f, 151.3f);
        eyePath.CubicTo(186.3f, 131.7f, 170.4f, 114.9f, 150.8f, 114.4f);
        eyePath.Close();
        eyePath.MoveTo(150.0f, 138.4f);
        eyePath.CubicTo(156.4f, 138.4f, 161.6f, 143.6f, 161.6f, 150.0f);
        eyePath.CubicTo(161.6f, 156.4f, 156.4f, 161.6f, 150.0f, 161.6f);
        eyePath.CubicTo(143.6f, 161.6f, 138.4f, 156.4f, 138.4f, 150.0f);
        eyePath.CubicTo(138.4f, 143.6f, 143.6f, 138.4f, 150.0f, 138.4f);
        eyePath.Close();

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor;
        canvas.DrawPath(eyePath, paint);
        // Only one Restore is needed because this method saves the canvas once, before the
        // translate and scale.
        canvas.Restore();

        }

        //----------------------------------------------------------------------------------------------------
        //DrawLeftArrow
        public static void DrawLeftArrow(Canvas canvas, int fillColor)
        {
            // The default frame is 185 by 300, matching the divisors in the full overload's scale
            // step.
            DrawLeftArrow(canvas, new RectF(0, 0, 185, 300), ResizingBehavior.AspectFit, fillColor);
        }
        public static void DrawLeftArrow(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        // Each call rebuilds and refills the same cached path and Paint, so the colour argument
        // applies only to the current draw.
        Paint paint = AppStyle.CacheForLeftArrow.Paint;

        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForLeftArrow.ResizedFrame; 
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForLeftArrow.OriginalFrame,
        targetFrame,
        resizedFrame);
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        // Width and height are scaled separately, by 185 and 300; ResizingBehaviorApply decides
        // whether the fitted frame keeps that 185:300 ratio.
        canvas.Scale(
        (float)(resizedFrame.Width() / 185),
        (float)(resizedFrame.Height() / 300));

        // Arrow Drawing
        RectF arrowRect = AppStyle.CacheForLeftArrow.ArrowRect; 
        // The shape is 184.6 units wide inside a 185-unit design frame, so it stops 0.4 units
        // short of the right edge of the fitted area.
        arrowRect.Set(0, 0, 184.6f, 300);
        Path arrowPath = AppStyle.CacheForLeftArrow.ArrowPath; 
        arrowPath.Reset();
        // The outline traces a chevron pointing left, with its tip at 0, 150. The notch at 58.85,
        // 150 makes the stroke about 59 units thick along the centre line, and the diagonal edges
        // meet the right edge at y 28.42 and 271.58.
        arrowPath.MoveTo(155.19f, 0.0f);
        arrowPath.LineTo(184.6f, 28.42f);
        arrowPath.LineTo(58.85f, 150);
        arrowPath.LineTo(184.6f, 271.58f);
        arrowPath.LineTo(155.2f, 300.0f);
        arrowPath.LineTo(0.0f, 150);
        arrowPath.LineTo(155.19f, 0.0f);
        // The last LineTo already returns to the start point, so Close adds no visible segment.
        arrowPath.Close();

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor;
        canvas.DrawPath(arrowPath, paint);
        canvas.Restore();

        }
        //----------------------------------------------------------------------------------------------------
        //DrawRightArrow
        public static void DrawRightArrow(Canvas canvas, int fillColor)
        {
            // The default 185 by 300 frame is the same as the left arrow's, so the pair is drawn
            // the same size.
            DrawRightArrow(canvas, new RectF(0, 0, 185, 300), ResizingBehavior.AspectFit, fillColor);
        }
        public static void DrawRightArrow(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        Paint paint = AppStyle.CacheForRightArrow.Paint;

        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForRightArrow.ResizedFrame; 
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForRightArrow.OriginalFrame,
        targetFrame,
        resizedFrame);
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        canvas.Scale(
        (float)(resizedFrame.Width() / 185),
        (float)(resizedFrame.Height() / 300));

        // BezierDrawing
        RectF arrowRect = AppStyle.CacheForRightArrow.ArrowRect; 
        arrowRect.Set(0, 0, 184.6f, 300);
        Path arrowPath = AppStyle.CacheForRightArrow.ArrowPath; 
        arrowPath.Reset();
        // These points mirror the left arrow across x = 92.3: each x becomes 184.6 minus the left
        // arrow's x, so 155.19 becomes 29.41 and 58.85 becomes 125.75, with the tip moved to
        // 184.6, 150.
        arrowPath.MoveTo(29.41f, 0.0f);
        arrowPath.LineTo(0f, 28.42f);
        arrowPath.LineTo(125.75f, 150);
        arrowPath.LineTo(0f, 271.58f);
        arrowPath.LineTo(29.4f, 300.0f);
        arrowPath.LineTo(184.6f, 150);
        arrowPath.LineTo(29.41f, 0.0f);
        arrowPath.Close();

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor;
        canvas.DrawPath(arrowPath, paint);
        canvas.Restore();

        }
        //----------------------------------------------------------------------------------------------------
        //DrawTrackMyTaxi
        public static void DrawTrackMyTaxi(Canvas canvas, Context context, int fillColor, string trackingCount)
        {
            // The Context argument is not forwarded, and the full overload gets its text colour
            // from the application context instead.
            DrawTrackMyTaxi(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, trackingCount);
        }
        public static void DrawTrackMyTaxi(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, string trackingCount)
        {
            // This Paint is used only for the disc; the text uses a separate cached TextPaint, so
            // the two do not overwrite each other's settings.
            Paint paint = AppStyle.CacheForTrackMyTaxi.Paint;

        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForTrackMyTaxi.ResizedFrame; 
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForTrackMyTaxi.OriginalFrame,
        targetFrame,
        resizedFrame);
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        canvas.Scale(
        (float)(resizedFrame.Width() / 300),
        (float)(resizedFrame.Height() / 300));

        // Oval Drawing
        RectF ovalRect = AppStyle.CacheForTrackMyTaxi.OvalRect; 
        // The disc uses the same 5-unit inset in a 300-unit frame as the other circular badges.
        ovalRect.Set(5, 5, 295, 295);
        Path ovalPath = AppStyle.CacheForTrackMyTaxi.OvalPath; 
        ovalPath.Reset();
        ovalPath.AddOval(ovalRect, Path.Direction.Cw);

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)fillColor;
        canvas.DrawPath(ovalPath, paint);

        // Text Drawing
        RectF textRect = AppStyle.CacheForTrackMyTaxi.TextRect; 
        // The text box is the middle 150 by 150 units of the disc, so the text clip sits well
        // inside the circle.
        textRect.Set(75, 75, 225, 225);
        TextPaint textPaint =AppStyle.CacheForTrackMyTaxi.TextTextPaint; 
        textPaint.Reset();
        textPaint.Flags = PaintFlags.AntiAlias;
        // The text colour comes from a colour resource read through the application context, not
        // from the fillColor argument, which colours only the disc.
        textPaint.Color = (ColorWrapper)Android.Support.V4.Content.ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.splitTextColor) ;
        textPaint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Normal));
        // The size of 150 is in design units and is scaled by the canvas transform set above; a
        // 100-pixel fitted frame draws it at 50 pixels.
        textPaint.TextSize = 150;

        var textTextContent = trackingCount;
        // The layout is built to the text box width of 150 units with centred alignment, so
        // trackingCount wraps to further lines if it is too wide for one line.
        StaticLayout textTextStaticLayout = AppStyle.CacheForTrackMyTaxi.TextStaticLayout.Get((int)textRect.Width(), Android.Text.Layout.Alignment.AlignCenter, textTextContent, textPaint);

        // A second Save lets the clip and the text offset be undone without losing the outer
        // translate and scale.
        canvas.Save();
        canvas.ClipRect(textRect);
        // This centres the layout vertically in the box; with a layout 100 units tall the offset
        // is 75 + (150 - 100) / 2 = 100. A layout taller than 150 gives a top above 75, and the
        // clip then cuts off its top and bottom.
        canvas.Translate(textRect.Left, textRect.Top + (textRect.Height() - textTextStaticLayout.Height) / 2);
        textTextStaticLayout.Draw(canvas);
        canvas.Restore();
        // The first Restore removes the clip and the text offset; this one removes the outer
        // translate and scale, in the reverse order of the two Saves.
        canvas.Restore();
        }
        //----------------------------------------------------------------------------------------------------
        //DrawTopView
        public static void DrawTopView(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
            // The resizing argument is not used, so the shape always follows targetFrame's raw
            // coordinates instead of a fitted frame.
            Paint paint = CacheForDrawTopView.Paint;

            canvas.Save();

            // A zero translate and unit scale leave the transform unchanged, so the path is drawn
            // in canvas coordinates.
            canvas.Translate(0, 0);
            canvas.Scale(
                1f,
                1f);

            Path ovalPath = CacheForDrawTopView.BezierPath;
            ovalPath.Reset();
            // The path starts at the canvas origin and uses only targetFrame's Right and Bottom,
            // so a frame with a nonzero Left or Top is still covered from 0, 0.
            ovalPath.MoveTo(0, 0);
            ovalPath.LineTo(targetFrame.Right, 0);
            // The banner body stops 45 units above the bottom, and that 45-unit band is left for
            // the pointer below.
            ovalPath.LineTo(targetFrame.Right, targetFrame.Bottom-45);
            // The pointer is 80 units wide and centred on Right / 2; with Right 400 and Bottom 200
            // its base runs from x 240 to 160 at y 155 and its tip is at 200, 200.
            ovalPath.LineTo(targetFrame.Right/2+40, targetFrame.Bottom-45);
            ovalPath.LineTo(targetFrame.Right/2, targetFrame.Bottom);
            ovalPath.LineTo(targetFrame.Right / 2-40, targetFrame.Bottom-45);
            ovalPath.LineTo(0, targetFrame.Bottom-45);
            ovalPath.Close();

            paint.Reset();
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = (ColorWrapper)fillColor;
            canvas.DrawPath(ovalPath, paint);
            canvas.Restore();

        }
        //----------------------------------------------------------------------------------------------------
        //DrawUserLocation
        public static void DrawUserLocation(Canvas canvas, PaintCodeGradient userLocationOuterFillColor)
        {
            // The default frame is 300 by 300, the design size used by the scale step in the full
            // overload.
            DrawUserLocation(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, userLocationOuterFillColor);
        }
        public static void DrawUserLocation(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, PaintCodeGradient userLocationOuterFillColor)
        {
            Paint paint = AppStyle.CacheForUserLocation.Paint;

        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForUserLocation.ResizedFrame; 
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForUserLocation.OriginalFrame,
        targetFrame,
        resizedFrame);
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        canvas.Scale(
        (float)(resizedFrame.Width() / 300),
        (float)(resizedFrame.Height() / 300));

        // BezierDrawing
        RectF userLocationBezierRect = AppStyle.CacheForUserLocation.UserLocationBezierRect; 
        userLocationBezierRect.Set(12.51f, 4.64f, 286.75f, 295.62f);
        Path userLocationBezierPath = AppStyle.CacheForUserLocation.UserLocationBezierPath; 
        userLocationBezierPath.Reset();
        // The outline is three closed contours: an outer body from 12.51 to 286.75, a small oval
        // near 135, 76, and a lower piece ending in a point at 149.92, 295.62.
        userLocationBezierPath.MoveTo(12.51f, 139.82f);
        userLocationBezierPath.CubicTo(12.51f, 202.82f, 56.23f, 255.72f, 115.38f, 270.72f);
        userLocationBezierPath.LineTo(115.38f, 270.72f);
        // The LineTo calls that repeat the point just reached add zero-length segments and do not
        // change the filled shape.
        userLocationBezierPath.CubicTo(114.89f, 270.4f, 114.41f, 270.01f, 113.93f, 269.51f);
        userLocationBezierPath.LineTo(113.93f, 269.51f);
        userLocationBezierPath.CubicTo(109.21f, 264.57f, 107.96f, 261.5f, 107.99f, 261.07f);
        userLocationBezierPath.LineTo(107.99f, 261.07f);
        userLocationBezierPath.LineTo(110.41f, 171.03f);
        userLocationBezierPath.LineTo(92.03f, 204.63f);
        userLocationBezierPath.CubicTo(89.62f, 208.75f, 83.15f, 215.58f, 75.8f, 212.34f);
        userLocationBezierPath.LineTo(75.8f, 212.34f);
        userLocationBezierPath.CubicTo(68.35f, 209.05f, 69.09f, 201.48f, 70.51f, 197.94f);
        userLocationBezierPath.LineTo(70.51f, 197.94f);
        userLocationBezierPath.CubicTo(73.97f, 190.88f, 104f, 129.88f, 108.76f, 124.95f);
        userLocationBezierPath.LineTo(108.76f, 124.95f);
        userLocationBezierPath.CubicTo(113.06f, 120.51f, 125.97f, 118.45f, 139.63f, 116.26f);
        userLocationBezierPath.LineTo(139.63f, 116.26f);
        userLocationBezierPath.CubicTo(149.06f, 114.76f, 158.81f, 113.2f, 162.12f, 111.08f);
        userLocationBezierPath.LineTo(162.12f, 111.08f);
        userLocationBezierPath.CubicTo(170.03f, 106.03f, 199.56f, 76.42f, 199.86f, 76.12f);
        userLocationBezierPath.LineTo(199.86f, 76.12f);
        userLocationBezierPath.CubicTo(200.23f, 75.6f, 212.73f, 59.22f, 223.04f, 58.66f);
        userLocationBezierPath.LineTo(223.04f, 58.66f);
        userLocationBezierPath.CubicTo(225.87f, 58.51f, 228.26f, 59.47f, 230.21f, 61.52f);
        userLocationBezierPath.LineTo(230.21f, 61.52f);
        userLocationBezierPath.CubicTo(235.68f, 67.3f, 232.34f, 74.02f, 225.64f, 82.34f);
        userLocationBezierPath.LineTo(225.64f, 82.34f);
        userLocationBezierPath.CubicTo(219.0f, 90.59f, 182.21f, 125.01f, 177.05f, 129.82f);
        userLocationBezierPath.LineTo(177.05f, 129.82f);
        userLocationBezierPath.LineTo(176.19f, 198.26f);
        userLocationBezierPath.CubicTo(177.76f, 202.12f, 191.05f, 234.83f, 192.73f, 240.69f);
        userLocationBezierPath.LineTo(192.73f, 240.69f);
        userLocationBezierPath.CubicTo(194.43f, 246.6f, 195.72f, 263.32f, 191.41f, 267.6f);
        userLocationBezierPath.LineTo(191.41f, 267.6f);
        userLocationBezierPath.CubicTo(190.8f, 268.21f, 190.07f, 268.75f, 189.26f, 269.22f);
        userLocationBezierPath.LineTo(189.26f, 269.22f);
        userLocationBezierPath.CubicTo(245.66f, 252.46f, 286.75f, 200.89f, 286.75f, 139.82f);
        userLocationBezierPath.LineTo(286.75f, 139.82f);
        userLocationBezierPath.CubicTo(286.75f, 65.16f, 225.36f, 4.64f, 149.63f, 4.64f);
        userLocationBezierPath.LineTo(149.63f, 4.64f);
        userLocationBezierPath.CubicTo(73.9f, 4.64f, 12.51f, 65.16f, 12.51f, 139.82f);
        userLocationBezierPath.Close();
        // This second contour lies inside the first; whether it fills solid or as a hole depends
        // on its winding relative to the outer contour under the path's fill type.
        userLocationBezierPath.MoveTo(110.85f, 100.66f);
        userLocationBezierPath.CubicTo(103.82f, 94.8f, 99.72f, 86.75f, 99.3f, 77.99f);
        userLocationBezierPath.LineTo(99.3f, 77.99f);
        userLocationBezierPath.CubicTo(98.45f, 59.98f, 113.68f, 44.57f, 133.25f, 43.66f);
        userLocationBezierPath.LineTo(133.25f, 43.66f);
        userLocationBezierPath.CubicTo(142.69f, 43.21f, 151.76f, 46.18f, 158.75f, 52.0f);
        userLocationBezierPath.LineTo(158.75f, 52.0f);
        userLocationBezierPath.CubicTo(165.78f, 57.86f, 169.88f, 65.91f, 170.29f, 74.67f);
        userLocationBezierPath.LineTo(170.29f, 74.67f);
        userLocationBezierPath.CubicTo(171.15f, 92.68f, 155.92f, 108.09f, 136.35f, 109.01f);
        userLocationBezierPath.LineTo(136.35f, 109.01f);
        userLocationBezierPath.CubicTo(135.73f, 109.04f, 135.12f, 109.05f, 134.5f, 109.05f);
        userLocationBezierPath.LineTo(134.5f, 109.05f);
        userLocationBezierPath.CubicTo(125.72f, 109.05f, 117.38f, 106.1f, 110.85f, 100.66f);
        userLocationBezierPath.Close();
        // This lower contour reaches y 295.62, the bottom edge of the bounds set above, and forms
        // the point of the marker.
        userLocationBezierPath.MoveTo(131.52f, 209.88f);
        userLocationBezierPath.CubicTo(131.19f, 217.53f, 129.84f, 249.16f, 129.84f, 255.94f);
        userLocationBezierPath.LineTo(129.84f, 255.94f);
        userLocationBezierPath.CubicTo(129.84f, 263.89f, 131.11f, 271.73f, 119.78f, 271.75f);
        userLocationBezierPath.LineTo(119.78f, 271.75f);
        userLocationBezierPath.CubicTo(122.21f, 272.28f, 124.66f, 272.76f, 127.14f, 273.16f);
        userLocationBezierPath.LineTo(127.14f, 273.16f);
        userLocationBezierPath.LineTo(149.92f, 295.62f);
        userLocationBezierPath.LineTo(172.82f, 273.04f);
        userLocationBezierPath.CubicTo(175.76f, 272.55f, 178.66f, 271.96f, 181.53f, 271.29f);
        userLocationBezierPath.LineTo(181.53f, 271.29f);
        userLocationBezierPath.CubicTo(181.09f, 271.28f, 180.65f, 271.26f, 180.22f, 271.21f);
        userLocationBezierPath.LineTo(180.22f, 271.21f);
        userLocationBezierPath.CubicTo(177.53f, 270.88f, 175.42f, 269.64f, 174.25f, 267.7f);
        userLocationBezierPath.LineTo(174.25f, 267.7f);
        userLocationBezierPath.CubicTo(172.38f, 264.61f, 171.77f, 258.95f, 171.17f, 253.48f);
        userLocationBezierPath.LineTo(171.17f, 253.48f);
        userLocationBezierPath.CubicTo(170.86f, 250.59f, 170.56f, 247.85f, 170.11f, 245.91f);
        userLocationBezierPath.LineTo(170.11f, 245.91f);
        userLocationBezierPath.CubicTo(169.13f, 241.7f, 160.02f, 221.08f, 154.95f, 209.88f);
        userLocationBezierPath.LineTo(154.95f, 209.88f);
        userLocationBezierPath.LineTo(131.52f, 209.88f);
        userLocationBezierPath.Close();

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        // The gradient is taken through the cache with the caller's gradient and four design-unit
        // numbers: the horizontal centre 149.63 and the shape's bottom and top edges, 295.62 and
        // 4.64, from the bounds set above. These coordinates sit under the canvas scale, so the
        // gradient stretches with the shape.
        paint.SetShader(AppStyle.CacheForUserLocation.UserLocationBezierPathGradient.Get(userLocationOuterFillColor, 149.63f, 295.62f, 149.63f, 4.64f));
        canvas.DrawPath(userLocationBezierPath, paint);
        // The shader set on the cached Paint stays on it after drawing; the next drawing that
        // shares this Paint clears it with Reset.
        canvas.Restore();
        }
        //----------------------------------------------------------------------------------------------------
        //DrawFacebook
        public static void DrawFacebook(Canvas canvas, int facebookIconTextColor, int facebookButtonColor)
        {
            // The two colour arguments are passed through in the same order: the logo colour
            // first, the button colour second.
            DrawFacebook(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, facebookIconTextColor, facebookButtonColor);
        }
        public static void DrawFacebook(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int facebookIconTextColor, int facebookButtonColor)
        {
                Paint paint = AppStyle.CacheForFacebook.Paint;

        canvas.Save();

        RectF resizedFrame = AppStyle.CacheForFacebook.ResizedFrame; 
        AppStyle.ResizingBehaviorApply(
        resizing,
        AppStyle.CacheForFacebook.OriginalFrame,
        targetFrame,
        resizedFrame);
        canvas.Translate(resizedFrame.Left, resizedFrame.Top);
        canvas.Scale(
        (float)(resizedFrame.Width() / 300),
        (float)(resizedFrame.Height() / 300));

        // Rectangle Drawing
        RectF rectangleRect = AppStyle.CacheForFacebook.RectangleRect; 
        // The rounded button spans 250 of the 300 design units, leaving a 25-unit margin on every
        // side.
        rectangleRect.Set(25, 25, 275, 275);
        Path rectanglePath = AppStyle.CacheForFacebook.RectanglePath; 
        rectanglePath.Reset();
        // The corner radius of 10 is in design units and scales with the frame; a 600-pixel fitted
        // frame gives 20-pixel corners.
        rectanglePath.AddRoundRect(rectangleRect, 10, 10, Path.Direction.Cw);

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)facebookButtonColor;
        canvas.DrawPath(rectanglePath, paint);

        // FacebookButtonfacebook_logo
        RectF facebookButtonfacebookLogoRect = AppStyle.CacheForFacebook.FacebookButtonfacebookLogoRect; 
        // The logo bounds end at y 275.06, the bottom edge of the button, so the logo sits flush
        // with the button's lower edge.
        facebookButtonfacebookLogoRect.Set(93.32f, 65.06f, 206.83f, 275.06f);
        Path facebookButtonfacebookLogoPath = AppStyle.CacheForFacebook.FacebookButtonfacebookLogoPath; 
        facebookButtonfacebookLogoPath.Reset();
        facebookButtonfacebookLogoPath.MoveTo(124.54f, 275.06f);
        facebookButtonfacebookLogoPath.LineTo(124.54f, 178.57f);
        facebookButtonfacebookLogoPath.LineTo(93.32f, 178.57f);
        facebookButtonfacebookLogoPath.LineTo(93.32f, 136.01f);
        facebookButtonfacebookLogoPath.LineTo(124.54f, 136.01f);
        facebookButtonfacebookLogoPath.LineTo(124.54f, 119.42f);
        facebookButtonfacebookLogoPath.CubicTo(124.54f, 90.82f, 146.01f, 65.06f, 172.43f, 65.06f);
        facebookButtonfacebookLogoPath.LineTo(206.83f, 65.06f);
        facebookButtonfacebookLogoPath.LineTo(206.83f, 107.63f);
        facebookButtonfacebookLogoPath.LineTo(172.43f, 107.63f);
        facebookButtonfacebookLogoPath.CubicTo(168.66f, 107.63f, 164.27f, 112.2f, 164.27f, 119.05f);
        facebookButtonfacebookLogoPath.LineTo(164.27f, 136.01f);
        facebookButtonfacebookLogoPath.LineTo(206.83f, 136.01f);
        facebookButtonfacebookLogoPath.LineTo(206.83f, 178.57f);
        facebookButtonfacebookLogoPath.LineTo(164.27f, 178.57f);
        // The path is left open after this point; a fill still encloses the area by joining the
        // last point back to the start at 124.54, 275.06.
        facebookButtonfacebookLogoPath.LineTo(164.27f, 275.06f);

        paint.Reset();
        paint.Flags = PaintFlags.AntiAlias;
        paint.SetStyle(Paint.Style.Fill);
        paint.Color = (ColorWrapper)facebookIconTextColor;
        canvas.DrawPath(facebookButtonfacebookLogoPath, paint);
        canvas.Restore();

        }
        //----------------------------------------------------------------------------------------------------
        //DrawOrView
        public static void DrawOrView(Canvas canvas, int fillColor, int textColor)
        {
            // The default 300 by 300 frame matches the scale divisors in the full overload.
            DrawOrView(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, textColor);
        }
        public static void DrawOrView(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor, int textColor)
        {
            Paint paint = CacheForOrView.Paint;

            canvas.Save();

            RectF resizedFrame = CacheForOrView.ResizedFrame;
            ResizingBehaviorApply(
                resizing,
                CacheForOrView.OriginalFrame,
                targetFrame,
                resizedFrame);
            canvas.Translate(resizedFrame.Left, resizedFrame.Top);
            canvas.Scale(
                (float)(resizedFrame.Width() / 300),
                (float)(resizedFrame.Height() / 300));

            // The disc is inset 25 units on each side, the same margin as the logo button.
            RectF ovalRect = CacheForOrView.OvalRect;
            ovalRect.Set(25, 25, 275, 275);
            Path ovalPath = CacheForOrView.OvalPath;
            ovalPath.Reset();
            ovalPath.AddOval(ovalRect, Path.Direction.Cw);

            paint.Reset();
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = (ColorWrapper)fillColor;
            // The disc is filled before the two letter outlines so they draw on top in textColor.
            canvas.DrawPath(ovalPath, paint);

            // RViewBezierDrawing
            RectF rViewRect = CacheForOrView.RViewRect;
            rViewRect.Set(171.37f, 91.54f, 243.58f, 195.79f);
            Path rViewPath = CacheForOrView.RViewPath;
            rViewPath.Reset();
            // The first contour is a letter stem and leg from x 171.37 to about 243.6; the second
            // contour, starting at 199.57, 141.19, is the inner counter of the upper bowl.
            rViewPath.MoveTo(171.37f, 186.64f);
            rViewPath.CubicTo(171.37f, 191.74f, 174.37f, 195.79f, 180.37f, 195.79f);
            rViewPath.CubicTo(186.22f, 195.79f, 189.37f, 191.74f, 189.37f, 186.64f);
            rViewPath.LineTo(189.37f, 154.09f);
            rViewPath.CubicTo(192.37f, 154.54f, 195.67f, 154.69f, 198.22f, 154.69f);
            rViewPath.CubicTo(200.32f, 154.69f, 202.72f, 154.69f, 204.67f, 154.39f);
            rViewPath.LineTo(225.97f, 189.49f);
            rViewPath.CubicTo(228.97f, 194.44f, 233.92f, 197.74f, 239.62f, 194.44f);
            rViewPath.CubicTo(244.42f, 191.59f, 244.72f, 185.44f, 241.27f, 180.04f);
            rViewPath.LineTo(222.22f, 151.09f);
            rViewPath.CubicTo(233.62f, 147.19f, 241.12f, 137.29f, 241.12f, 122.74f);
            rViewPath.CubicTo(241.12f, 99.34f, 224.32f, 91.54f, 202.27f, 91.54f);
            rViewPath.CubicTo(192.82f, 91.54f, 184.57f, 92.44f, 179.77f, 93.49f);
            rViewPath.CubicTo(174.67f, 94.54f, 171.37f, 97.39f, 171.37f, 103.84f);
            rViewPath.LineTo(171.37f, 186.64f);
            rViewPath.Close();
            rViewPath.MoveTo(199.57f, 141.19f);
            rViewPath.CubicTo(196.72f, 141.19f, 192.82f, 141.04f, 189.37f, 140.59f);
            rViewPath.LineTo(189.37f, 108.49f);
            rViewPath.CubicTo(193.12f, 108.04f, 196.57f, 107.59f, 200.77f, 107.59f);
            rViewPath.CubicTo(213.82f, 107.59f, 222.22f, 111.94f, 222.22f, 123.79f);
            rViewPath.CubicTo(222.22f, 136.24f, 214.72f, 141.19f, 199.57f, 141.19f);
            rViewPath.Close();

            paint.Reset();
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = (ColorWrapper)textColor;
            canvas.DrawPath(rViewPath, paint);

            // OViewBezierDrawing
            RectF oViewRect = CacheForOrView.OViewRect;
            oViewRect.Set(54.83f, 90.79f, 153.38f, 197.29f);
            Path oViewPath = CacheForOrView.OViewPath;
            oViewPath.Reset();
            // The outer contour is an ellipse-like loop centred near 104, 144, about 98.5 units
            // wide and 106.5 tall.
            oViewPath.MoveTo(54.83f, 144.04f);
            oViewPath.CubicTo(54.83f, 173.89f, 71.48f, 197.29f, 104.03f, 197.29f);
            oViewPath.CubicTo(136.58f, 197.29f, 153.38f, 173.89f, 153.38f, 144.04f);
            oViewPath.CubicTo(153.38f, 114.34f, 136.58f, 90.79f, 104.03f, 90.79f);
            oViewPath.CubicTo(71.48f, 90.79f, 54.83f, 114.34f, 54.83f, 144.04f);
            oViewPath.Close();
            // The inner loop has the same centre but is about 61 units wide and 74 tall, which
            // leaves a ring of roughly 19 units at the sides when it shows as a hole.
            oViewPath.MoveTo(73.73f, 144.04f);
            oViewPath.CubicTo(73.73f, 123.34f, 83.78f, 106.84f, 104.03f, 106.84f);
            oViewPath.CubicTo(124.43f, 106.84f, 134.48f, 123.34f, 134.48f, 144.04f);
            oViewPath.CubicTo(134.48f, 164.89f, 124.43f, 181.24f, 104.03f, 181.24f);
            oViewPath.CubicTo(83.78f, 181.24f, 73.73f, 164.89f, 73.73f, 144.04f);
            oViewPath.Close();

            paint.Reset();
            paint.Flags = PaintFlags.AntiAlias;
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = (ColorWrapper)textColor;
            canvas.DrawPath(oViewPath, paint);
            // This Restore ends the save made at the start, after both letters have been drawn
            // with the transform still in place.
            canvas.Restore();
        }
        //----------------------------------------------------------------------------------------------------
        //DrawLogIn
        public static void DrawLogIn(Canvas canvas, int fillColor)
        {
            // Only this short overload is declared in this file; it forwards a 300 by 300 frame
            // and AspectFit to the full DrawLogIn overload.
            DrawLogIn(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor);
        }
    }
}
