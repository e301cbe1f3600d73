/*
 * Turns the app's vector icon drawings into bitmaps, gives them a shared rule for fitting one
 * rectangle inside another, and keeps a static set of reusable drawing objects for each icon. Each
 * ImageOf method allocates an ARGB_8888 bitmap, wraps it in a Canvas and hands it to the matching
 * Draw method with AspectFit resizing and the caller's colors. The bitmap comes back filled with
 * whatever that Draw call painted. ResizingBehaviorApply computes where a source frame lands
 * inside a target frame under stretch, fit, fill or center rules. The nested CacheFor classes hold
 * Paint, RectF, Path and other objects as static fields, so every caller of an icon shares the
 * same instances.
 */
using System;
using Android.Graphics;
using Android.Util;
using Android.Text;
using Android.Text.Style;

namespace NordeRo.GlobalBooker.CustomControl
{
    public partial class AppStyle
    {
        /// <summary>
        /// Holds the map accessory bitmap after its first creation. It is null until
        /// ImageOfMapAccessory runs, and setting it back to null makes the next call draw a fresh
        /// one.
        /// </summary>
        internal static Bitmap imageOfMapAccessory;

        #region DrawWithInfosMethods
        /// <summary>
        /// The bitmap's width is targetFrame.Right and its height is targetFrame.Bottom, so it
        /// spans from the origin to the frame's far corner rather than just the frame's own size. A
        /// frame with a non-zero Left or Top leaves a blank margin above or to the left of the
        /// icon.
        /// </summary>
        public static Bitmap ImageOfPaymentTypeCash(RectF targetFrame, int fillColor)
        {
            // Casting to int truncates, so a Right of 49.9 gives a 49-pixel width. Android's
            // CreateBitmap throws if either side ends up zero or negative, so a frame whose Right
            // or Bottom is below 1 fails here. For example, RectF(10, 10, 50, 40) gives a 50x40
            // bitmap with the icon placed in the 40x30 area starting at (10, 10).
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            // The canvas draws straight into the new bitmap, so every Draw call below paints into
            // the pixels that are returned.
            Canvas context = new Android.Graphics.Canvas(output);
            // AspectFit keeps the drawing's proportions and centers it in targetFrame. One side
            // fills the frame and the other is padded (see ResizingBehaviorApply).
            DrawPaymentTypeCash(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            // A new bitmap is allocated on every call and ownership passes to the caller. Nothing
            // here caches it, unlike ImageOfMapAccessory.
            return output;
        }

        /// <summary>
        /// Follows the same allocate, wrap, draw and return sequence as the cash icon. Only the
        /// Draw method called differs.
        /// </summary>
        public static Bitmap ImageOfBidCarouselCanvas(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawBidCarouselCanvas(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }

        /// <summary>
        /// The frame and color pass unchanged to DrawFastTrackFeeCarouselCanvas. Any frame handling
        /// beyond AspectFit happens in that method.
        /// </summary>
        public static Bitmap ImageOfFastTrackFeeCarouselCanvas(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawFastTrackFeeCarouselCanvas(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }

        /// <summary>
        /// Same bitmap sizing rule as the other wrappers, with width from Right and height from
        /// Bottom.
        /// </summary>
        public static Bitmap ImageOfPaymentTypeAccount(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawPaymentTypeAccount(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// Each call returns a separate bitmap, so two calls with the same arguments give two
        /// independent images.
        /// </summary>
        public static Bitmap ImageOfPromocodeCarousel(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawPromocodeCarousel(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// The single fillColor is the only color input, and it goes straight to
        /// DrawPreferredService.
        /// </summary>
        public static Bitmap ImageOfPreferredService(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawPreferredService(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// The arrow is drawn with AspectFit into targetFrame, so a non-square frame pads the
        /// shorter direction on both sides.
        /// </summary>
        public static Bitmap ImageOfDownArrowCanvas(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawDownArrowCanvas(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// Same pattern as the other wrappers, and the caller owns the returned bitmap.
        /// </summary>
        public static Bitmap ImageOfDismissIcon(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawDismissIcon(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// Takes a second color, innerFillColor, which is forwarded next to fillColor. How the two
        /// are used is up to DrawWorkLocation.
        /// </summary>
        public static Bitmap ImageOfWorkLocation(RectF targetFrame, int fillColor, int innerFillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawWorkLocation(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor, innerFillColor: innerFillColor);
            return output;
        }
        /// <summary>
        /// Has the same two-color signature as the work and favourite location wrappers and
        /// forwards both colors unchanged.
        /// </summary>
        public static Bitmap ImageOfHomeLocation(RectF targetFrame, int fillColor, int innerFillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawHomeLocation(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor, innerFillColor: innerFillColor);
            return output;
        }
        /// <summary>
        /// Third of the two-color location wrappers. Both colors go to DrawFavouriteLocation.
        /// </summary>
        public static Bitmap ImageOfFavouriteLocation(RectF targetFrame, int fillColor, int innerFillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawFavouriteLocation(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor, innerFillColor: innerFillColor);
            return output;
        }
        /// <summary>
        /// Single-color wrapper that forwards to DrawCameraIcon with AspectFit.
        /// </summary>
        public static Bitmap ImageOfCameraIcon(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawCameraIcon(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// Single-color wrapper that forwards to DrawCardIcon with AspectFit.
        /// </summary>
        public static Bitmap ImageOfCardIcon(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawCardIcon(context: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        public static Bitmap ImageOfDeleteIcon(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            // This Draw method's canvas parameter is named canvas rather than context, so the
            // named argument must match.
            DrawDeleteIcon(canvas: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// Returns one shared bitmap and takes no color. The frame passed on the first call fixes
        /// its size for the rest of the process, and later frames are ignored while the field is
        /// set.
        /// </summary>
        public static Bitmap ImageOfMapAccessory(RectF targetFrame)
        {
            // A cached bitmap is returned as is, even if the requested frame is larger or smaller.
            // Every caller gets the same object, so recycling or drawing on it affects all later
            // users.
            if (imageOfMapAccessory != null)
                return imageOfMapAccessory;

            // The bitmap is stored in the static field before drawing, so the field already points
            // at it while DrawMapAccessory paints.
            imageOfMapAccessory = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(imageOfMapAccessory);
            DrawMapAccessory(canvas: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit);
            return imageOfMapAccessory;
        }
        /// <summary>
        /// Passes the color to DrawLeftArrow with AspectFit into a fresh bitmap.
        /// </summary>
        public static Bitmap ImageOfLeftArrow(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawLeftArrow(canvas: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor:fillColor);
            return output;
        }
        /// <summary>
        /// Mirrors ImageOfLeftArrow except for the Draw method called.
        /// </summary>
        public static Bitmap ImageOfRightArrow(RectF targetFrame, int fillColor)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawRightArrow(canvas: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor);
            return output;
        }
        /// <summary>
        /// trackingCount is passed through as a string without parsing or checking. Null or empty
        /// values reach DrawTrackMyTaxi unchanged.
        /// </summary>
        public static Bitmap ImageOfTrackMyTaxi(RectF targetFrame, int fillColor, string trackingCount)
        {
            Bitmap output = Android.Graphics.Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            Canvas context = new Android.Graphics.Canvas(output);
            DrawTrackMyTaxi(canvas: context, targetFrame: targetFrame, resizing: ResizingBehavior.AspectFit, fillColor: fillColor, trackingCount: trackingCount);
            return output;
        }

        #endregion

        /// <summary>
        /// Writes into result the rectangle that rect occupies when placed inside target under the
        /// given behavior. Every non-stretch case is centered on target's center, and result is
        /// changed in place rather than returned.
        /// </summary>
        public static void ResizingBehaviorApply(ResizingBehavior behavior, RectF rect, RectF target, RectF result)
        {
            // Equal rectangles need no scaling, and a null target means there is nothing to fit
            // into. Both cases copy rect. rect.Equals(null) is false, so a null target still
            // reaches the second test.
            if (rect.Equals(target) || target == null)
            {
                result.Set(rect);
                return;
            }

            // Stretch ignores proportions and returns the target exactly, even if that distorts
            // the drawing.
            if (behavior == ResizingBehavior.Stretch)
            {
                result.Set(target);
                return;
            }

            // These are the per-axis scale factors. Math.Abs keeps them positive even if a
            // rectangle has its edges reversed and a negative width or height.
            var xRatio = Math.Abs(target.Width() / rect.Width());
            var yRatio = Math.Abs(target.Height() / rect.Height());
            var scale = 0.0f;

            // Stretch has already returned, so only the three remaining behaviors are matched. Any
            // other value leaves scale at 0, which collapses result to a zero-size rectangle at
            // target's center.
            switch (behavior)
            {
                // Fit takes the smaller ratio so both sides stay within target. For rect
                // 0,0,300,300 and target 0,0,100,50, the ratios are 0.333 and 0.167, so scale is
                // 0.167 and the result is 50x50 at (25, 0, 75, 50).
                case ResizingBehavior.AspectFit:
                    {
                        scale = Math.Min(xRatio, yRatio);
                        break;
                    }

                // Fill takes the larger ratio so target is fully covered and the overflow is split
                // evenly. In the same example, scale is 0.333 and the result is 100x100 at (0,
                // -25, 100, 75).
                case ResizingBehavior.AspectFill:
                    {
                        scale = Math.Max(xRatio, yRatio);
                        break;
                    }

                // Center keeps the original size. In the example, the 300x300 rect becomes (-100,
                // -125, 200, 175), which extends past the 100x50 target on every side.
                case ResizingBehavior.Center:
                    {
                        scale = 1.0f;
                        break;
                    }
            }

            // These are the scaled sizes. Math.Abs again guards against negative source
            // dimensions.
            var newWidth = Math.Abs(rect.Width() * scale);
            var newHeight = Math.Abs(rect.Height() * scale);
            // Half the new size is placed on each side of target's center, so the result always
            // shares target's center whatever the scale.
            result.Set(target.CenterX() - newWidth / 2, target.CenterY() - newHeight / 2, target.CenterX() + newWidth / 2, target.CenterY() + newHeight / 2);
        }

        /// <summary>
        /// Static drawing objects for the circle view, created once when the type is first used.
        /// Each user of these fields shares the same instances, so values left in them persist
        /// between uses.
        /// </summary>
        internal static class CacheForCircleView
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            /// <summary>
            /// A 30x30 frame, much smaller than the 300x300 frames used by most other caches. Used
            /// as the rect argument of ResizingBehaviorApply with AspectFit, it would scale by
            /// target side / 30.
            /// </summary>
            internal static RectF OriginalFrame = new RectF(0, 0, 30, 30);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
        }

        /// <summary>
        /// Besides the oval, this cache holds a second rectangle and path pair named Eye, so two
        /// shapes have their own reusable storage.
        /// </summary>
        internal static class CacheForMapAccessory
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF EyeRect = new RectF();
            internal static Path EyePath = new Path();
        }

        /// <summary>
        /// The 185x300 frame is taller than it is wide. Fitted with AspectFit into a 100x100
        /// target, the scale is min(100/185, 100/300) = 0.333, giving about 61.7x100 centered with
        /// about 19 units of padding on each side.
        /// </summary>
        internal static class CacheForLeftArrow
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 185, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF ArrowRect = new RectF();
            internal static Path ArrowPath = new Path();
        }

        /// <summary>
        /// Has the same 185x300 frame and field layout as CacheForLeftArrow, but these are separate
        /// instances, so the two arrows never share objects.
        /// </summary>
        internal static class CacheForRightArrow
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 185, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF ArrowRect = new RectF();
            internal static Path ArrowPath = new Path();
        }

        /// <summary>
        /// This is the only cache here with text objects. The TextPaint and PaintCodeStaticLayout
        /// sit next to an oval and a text rectangle.
        /// </summary>
        internal static class CacheForTrackMyTaxi
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF TextRect = new RectF();
            /// <summary>
            /// A TextPaint rather than a plain Paint, held apart from the general Paint field so
            /// text settings stay separate from shape settings.
            /// </summary>
            internal static Android.Text.TextPaint TextTextPaint = new TextPaint();
            internal static PaintCodeStaticLayout TextStaticLayout = new PaintCodeStaticLayout();
        }

        /// <summary>
        /// Unlike the other caches, this one defines no OriginalFrame, only a paint, a resized
        /// frame and one path.
        /// </summary>
        internal static class CacheForDrawTopView
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF ResizedFrame = new RectF();
            internal static Path BezierPath = new Path();
        }
        /// <summary>
        /// This is the only cache here holding a PaintCodeLinearGradient, kept alongside the user
        /// location path and its rectangle.
        /// </summary>
        internal static class CacheForUserLocation
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF UserLocationBezierRect = new RectF();
            internal static Path UserLocationBezierPath = new Path();
            internal static PaintCodeLinearGradient UserLocationBezierPathGradient = new PaintCodeLinearGradient();
        }

        /// <summary>
        /// Holds two shape pairs, a rectangle and a logo path, each with its own RectF and Path.
        /// </summary>
        internal static class CacheForFacebook
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF RectangleRect = new RectF();
            internal static Path RectanglePath = new Path();
            internal static RectF FacebookButtonfacebookLogoRect = new RectF();
            internal static Path FacebookButtonfacebookLogoPath = new Path();
        }

        /// <summary>
        /// Three shape pairs (oval, RView and OView) share one Paint and one resized frame.
        /// </summary>
        internal static class CacheForOrView
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF RViewRect = new RectF();
            internal static Path RViewPath = new Path();
            internal static RectF OViewRect = new RectF();
            internal static Path OViewPath = new Path();
        }

        /// <summary>
        /// A minimal layout with one Paint, a 300x300 frame, a resized frame and a single Bezier
        /// rectangle and path.
        /// </summary>
        internal static class CacheForLogIn
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        /// <summary>
        /// The largest layout after the password cache: a pencil, a main Bezier and five numbered
        /// rectangles, each with its own RectF and Path.
        /// </summary>
        internal static class CacheForSignUp
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF PencilBezierRect = new RectF();
            internal static Path PencilBezierPath = new Path();
            internal static RectF RectangleOneRect = new RectF();
            internal static Path RectangleOnePath = new Path();
            internal static RectF MainBezierRect = new RectF();
            internal static Path MainBezierPath = new Path();
            internal static RectF RectangleTwoRect = new RectF();
            internal static Path RectangleTwoPath = new Path();
            internal static RectF RectangleThreeRect = new RectF();
            internal static Path RectangleThreePath = new Path();
            internal static RectF RectangleFourRect = new RectF();
            internal static Path RectangleFourPath = new Path();
            internal static RectF RectangleFiveRect = new RectF();
            internal static Path RectangleFivePath = new Path();
        }


        /// <summary>
        /// The oval and car Bezier pairs are held separately so each shape keeps its own path
        /// object.
        /// </summary>
        internal static class CacheForVehicleMarker
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF CarBezierRect = new RectF();
            internal static Path CarBezierPath = new Path();
        }

        /// <summary>
        /// Has the same oval plus Bezier layout as the contact number and promocode caches, each
        /// with its own instances.
        /// </summary>
        internal static class CacheForEmailIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        /// <summary>
        /// Holds nine numbered oval pairs and one Bezier pair. Oval9 is declared first and the
        /// plain Oval follows the Bezier, so field order does not follow the numbering.
        /// </summary>
        internal static class CacheForPassword
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF Oval9Rect = new RectF();
            internal static Path Oval9Path = new Path();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF Oval2Rect = new RectF();
            internal static Path Oval2Path = new Path();
            internal static RectF Oval3Rect = new RectF();
            internal static Path Oval3Path = new Path();
            internal static RectF Oval4Rect = new RectF();
            internal static Path Oval4Path = new Path();
            internal static RectF Oval5Rect = new RectF();
            internal static Path Oval5Path = new Path();
            internal static RectF Oval6Rect = new RectF();
            internal static Path Oval6Path = new Path();
            internal static RectF Oval7Rect = new RectF();
            internal static Path Oval7Path = new Path();
            internal static RectF Oval8Rect = new RectF();
            internal static Path Oval8Path = new Path();
        }

        /// <summary>
        /// Three shape pairs (outline, body and head) are declared in that order, each with its own
        /// RectF and Path.
        /// </summary>
        internal static class CacheForUser
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OutlineViewRect = new RectF();
            internal static Path OutlineViewPath = new Path();
            internal static RectF BodyViewRect = new RectF();
            internal static Path BodyViewPath = new Path();
            internal static RectF HeadViewRect = new RectF();
            internal static Path HeadViewPath = new Path();
        }

        /// <summary>
        /// Oval plus Bezier layout matching CacheForEmailIcon, with separate instances.
        /// </summary>
        internal static class CacheForContactNumber
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        /// <summary>
        /// Oval plus Bezier layout, not shared with CacheForPromocodeMenuIcon, which holds only a
        /// Bezier pair.
        /// </summary>
        internal static class CacheForPromocode
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF OvalRect = new RectF();
            internal static Path OvalPath = new Path();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        /// <summary>
        /// A single-shape menu icon cache. It follows the pattern of the menu icon caches below: a
        /// Paint, a 300x300 frame, a resized frame and one rectangle and path.
        /// </summary>
        internal static class CacheForProfileMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF ProfileMenuIconShapeRect = new RectF();
            internal static Path ProfileMenuIconShapePath = new Path();
        }

        internal static class CacheForLogoutMenuCanvas
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        internal static class CacheForCallOperatorMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            /// <summary>
            /// The field names keep the spelling CallOpeartoe as declared, and any code using them
            /// must use the same spelling.
            /// </summary>
            internal static RectF CallOpeartoeMenuIconShapeRect = new RectF();
            internal static Path CallOpeartoeMenuIconShapePath = new Path();
        }

        internal static class CacheForAboutMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        internal static class CacheForFavouritesMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF FavouritesShapeRect = new RectF();
            internal static Path FavouritesShapePath = new Path();
        }

        internal static class CacheForSettingsMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF SettingMenuIconShapeRect = new RectF();
            internal static Path SettingMenuIconShapePath = new Path();
        }

        /// <summary>
        /// Its fields have the same shape as CacheForAboutMenuIcon and CacheForLogoutMenuCanvas but
        /// are separate objects.
        /// </summary>
        internal static class CacheForPromocodeMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF BezierRect = new RectF();
            internal static Path BezierPath = new Path();
        }

        internal static class CacheForBookATaxiMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF CarBezierRect = new RectF();
            internal static Path CarBezierPath = new Path();
        }

        internal static class CacheForBookingMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF ViewRect = new RectF();
            internal static Path ViewPath = new Path();
        }

        /// <summary>
        /// The group rectangle and path names run the canvas and group names together as declared.
        /// </summary>
        internal static class CacheForMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF MenuIconCanvasmenuIconGroupRect = new RectF();
            internal static Path MenuIconCanvasmenuIconGroupPath = new Path();
        }

        internal static class CacheForHomeMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF HomeMenuPathRect = new RectF();
            internal static Path HomeMenuPathPath = new Path();
        }
        /// <summary>
        /// The last single-shape menu cache, with a 300x300 frame like every cache here except the
        /// circle view and the two arrows, plus the top view cache, which has no frame.
        /// </summary>
        internal static class CacheForShareMenuIcon
        {
            internal static Android.Graphics.Paint Paint = new Paint();
            internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
            internal static RectF ResizedFrame = new RectF();
            internal static RectF ShareMenuIconShapeRect = new RectF();
            internal static Path ShareMenuIconShapePath = new Path();
        }
    }
}
