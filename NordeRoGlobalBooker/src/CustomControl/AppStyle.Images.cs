/*
 * Static helpers that render the app's vector icons onto Android canvases or into new bitmaps.
 * DrawDeleteIcon paints one icon from hard-coded coordinates in a 300 by 300 design space. It
 * first maps that space onto the requested frame with ResizingBehaviorApply, then fills an outline
 * and three bars with a reused Paint. Each ImageOf method allocates an ARGB_8888 bitmap, wraps it
 * in a Canvas and hands it to the matching Draw method. One kind uses a fixed 300 by 300 bitmap,
 * the other sizes the bitmap from a target frame and always fits with AspectFit. Each call returns
 * a new bitmap that the caller owns.
 */
using System;

using Android.Graphics;

namespace NordeRo.GlobalBooker.CustomControl
{
	public partial class AppStyle
	{
		/// <summary>
		/// Fills a delete icon into targetFrame using the one fillColor for every shape. Its Paint,
		/// RectF and Path objects come from CacheForDeleteIcon and are reset and refilled on each
		/// call rather than allocated. Overlapping calls that share that cache would therefore
		/// overwrite each other's geometry.
		/// </summary>
		public static void DrawDeleteIcon(Canvas canvas, RectF targetFrame, ResizingBehavior resizing, int fillColor)
		{
			// The shared Paint keeps whatever settings the last drawing left on it, so each shape
			// below resets it before setting its own flags, style and colour.
			Paint paint = CacheForDeleteIcon.Paint;
			// Saves the canvas matrix so the translate and scale below affect only this icon; the
			// Restore at the end hands the caller's canvas back unchanged.
			canvas.Save();
			RectF resizedFrame = CacheForDeleteIcon.ResizedFrame;

			// ResizingBehaviorApply is given the design frame from the cache, the requested frame
			// and the cached resizedFrame; resizedFrame is read right after, so what this call
			// leaves in it sets where and how large the icon lands.
			ResizingBehaviorApply(resizing, CacheForDeleteIcon.OriginalFrame, targetFrame, resizedFrame);
			// Moves the origin to the fitted frame's top-left corner so design coordinate (0, 0)
			// lands there.
			canvas.Translate(resizedFrame.Left, resizedFrame.Top);
			// The path coordinates are in a 300-unit square, so dividing the fitted size by 300
			// gives the scale. For a 60 by 60 frame the factor is 0.2, so x = 246.48 ends up about
			// 49.3 pixels from the frame's left edge.
			canvas.Scale(resizedFrame.Width() / 300f, resizedFrame.Height() / 300f);

			RectF BezierRect = CacheForDeleteIcon.BezierRect;
			BezierRect.Set(35.39f, 5f, 264.61f, 295f);
			// The cached path still holds the previous call's segments, so Reset must come before
			// the first MoveTo or the new outline would be appended to the old one.
			Path BezierPath = CacheForDeleteIcon.BezierPath;
			BezierPath.Reset();
			// First closed subpath: a thin band from x 53.52 to 246.48 between y 57.12 and 73.29,
			// with small curves at its upper corners.
			BezierPath.MoveTo(246.48f, 73.29f);
			BezierPath.LineTo(53.52f, 73.29f);
			BezierPath.LineTo(53.52f, 58.92f);
			BezierPath.CubicTo(53.52f, 57.77f, 54.01f, 57.12f, 55.16f, 57.12f);
			BezierPath.LineTo(244.84f, 57.12f);
			BezierPath.CubicTo(245.99f, 57.12f, 246.48f, 57.77f, 246.48f, 58.92f);
			BezierPath.LineTo(246.48f, 73.29f);
			BezierPath.Close();
			// Second closed subpath: a tall region from x 70.52 to 229.49 between y 91.27 and
			// 277.03, with rounded lower corners.
			BezierPath.MoveTo(229.49f, 275.39f);
			BezierPath.CubicTo(229.49f, 276.54f, 228.99f, 277.03f, 227.85f, 277.03f);
			BezierPath.LineTo(72.15f, 277.03f);
			BezierPath.CubicTo(71.01f, 277.03f, 70.52f, 276.54f, 70.52f, 275.39f);
			BezierPath.LineTo(70.52f, 91.27f);
			BezierPath.LineTo(229.49f, 91.27f);
			BezierPath.LineTo(229.49f, 275.39f);
			BezierPath.Close();
			// Third closed subpath: a plain rectangle from x 112.01 to 187.99 between y 22.97 and
			// 39.15.
			BezierPath.MoveTo(112.01f, 22.97f);
			BezierPath.LineTo(187.99f, 22.97f);
			BezierPath.LineTo(187.99f, 39.15f);
			BezierPath.LineTo(112.01f, 39.15f);
			BezierPath.LineTo(112.01f, 22.97f);
			BezierPath.Close();
			// Last subpath traces the outer contour of the whole shape, from y 5 at the top to 295
			// at the bottom and from x 35.39 to 264.61. These are the extremes of every point used
			// here and match the bounds set in BezierRect.
			BezierPath.MoveTo(244.84f, 39.15f);
			BezierPath.LineTo(206.12f, 39.15f);
			BezierPath.LineTo(206.12f, 13.99f);
			BezierPath.CubicTo(206.12f, 8.92f, 202.04f, 5f, 196.97f, 5f);
			BezierPath.CubicTo(196.48f, 5f, 196.15f, 5.16f, 195.99f, 5.33f);
			BezierPath.CubicTo(195.83f, 5.16f, 195.5f, 5f, 195.34f, 5f);
			BezierPath.LineTo(104.33f, 5f);
			BezierPath.LineTo(103.68f, 5f);
			BezierPath.LineTo(103.03f, 5f);
			BezierPath.CubicTo(97.96f, 5f, 94.04f, 8.92f, 94.04f, 13.99f);
			BezierPath.LineTo(94.04f, 39.15f);
			BezierPath.LineTo(55.16f, 39.15f);
			BezierPath.CubicTo(44.05f, 39.15f, 35.39f, 47.81f, 35.39f, 58.92f);
			BezierPath.LineTo(35.39f, 73.29f);
			BezierPath.LineTo(35.39f, 91.27f);
			BezierPath.LineTo(52.54f, 91.27f);
			BezierPath.LineTo(52.54f, 275.39f);
			BezierPath.CubicTo(52.54f, 286.51f, 61.04f, 295f, 72.15f, 295f);
			BezierPath.LineTo(227.85f, 295f);
			BezierPath.CubicTo(238.96f, 295f, 247.62f, 286.51f, 247.62f, 275.39f);
			BezierPath.LineTo(247.62f, 91.27f);
			BezierPath.LineTo(264.61f, 91.27f);
			BezierPath.LineTo(264.61f, 73.29f);
			BezierPath.LineTo(264.61f, 58.92f);
			BezierPath.CubicTo(264.61f, 47.81f, 255.95f, 39.15f, 244.84f, 39.15f);
			BezierPath.Close();
			// Clears any state left on the shared Paint, then sets anti-aliased fill so the curved
			// edges are smoothed at small scales.
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Paint.Style.Fill);
			// The packed int colour is converted through ColorWrapper into an Android Color; the
			// three bars below repeat the same conversion so all shapes share one colour.
			paint.Color = (Color)(ColorWrapper)fillColor;
			canvas.DrawPath(BezierPath, paint);

			// Three vertical bars follow, each 18.15 units wide and spanning y 112.37 to 261.02
			// (148.65 units). They are drawn after the outline so they paint over it wherever they
			// overlap.
			RectF RectangleRect = CacheForDeleteIcon.RectangleRect;
			RectangleRect.Set(182.92f, 112.37f, 201.07f, 261.02f);
			Path RectanglePath = CacheForDeleteIcon.RectanglePath;
			RectanglePath.Reset();
			// The path is rebuilt from the rectangle's corners in the order top-left, top-right,
			// bottom-right, bottom-left, then closed. It stays in the same scaled design space as
			// the outline.
			RectanglePath.MoveTo(RectangleRect.Left, RectangleRect.Top);
			RectanglePath.LineTo(RectangleRect.Right, RectangleRect.Top);
			RectanglePath.LineTo(RectangleRect.Right, RectangleRect.Bottom);
			RectanglePath.LineTo(RectangleRect.Left, RectangleRect.Bottom);
			RectanglePath.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Paint.Style.Fill);
			paint.Color = (Color)(ColorWrapper)fillColor;
			canvas.DrawPath(RectanglePath, paint);

			// Middle bar, 41.85 units left of the first; the same reset, fill and colour steps are
			// repeated because the shared Paint was already used.
			RectF Rectangle2Rect = CacheForDeleteIcon.Rectangle2Rect;
			Rectangle2Rect.Set(141.07f, 112.37f, 159.22f, 261.02f);
			Path Rectangle2Path = CacheForDeleteIcon.Rectangle2Path;
			Rectangle2Path.Reset();
			Rectangle2Path.MoveTo(Rectangle2Rect.Left, Rectangle2Rect.Top);
			Rectangle2Path.LineTo(Rectangle2Rect.Right, Rectangle2Rect.Top);
			Rectangle2Path.LineTo(Rectangle2Rect.Right, Rectangle2Rect.Bottom);
			Rectangle2Path.LineTo(Rectangle2Rect.Left, Rectangle2Rect.Bottom);
			Rectangle2Path.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Paint.Style.Fill);
			paint.Color = (Color)(ColorWrapper)fillColor;
			canvas.DrawPath(Rectangle2Path, paint);

			// Leftmost bar, 41.8 units left of the middle one, completing the three evenly spaced
			// bars.
			RectF Rectangle3Rect = CacheForDeleteIcon.Rectangle3Rect;
			Rectangle3Rect.Set(99.27f, 112.37f, 117.42f, 261.02f);
			Path Rectangle3Path = CacheForDeleteIcon.Rectangle3Path;
			Rectangle3Path.Reset();
			Rectangle3Path.MoveTo(Rectangle3Rect.Left, Rectangle3Rect.Top);
			Rectangle3Path.LineTo(Rectangle3Rect.Right, Rectangle3Rect.Top);
			Rectangle3Path.LineTo(Rectangle3Rect.Right, Rectangle3Rect.Bottom);
			Rectangle3Path.LineTo(Rectangle3Rect.Left, Rectangle3Rect.Bottom);
			Rectangle3Path.Close();
			paint.Reset();
			paint.Flags = PaintFlags.AntiAlias;
			paint.SetStyle(Paint.Style.Fill);
			paint.Color = (Color)(ColorWrapper)fillColor;
			canvas.DrawPath(Rectangle3Path, paint);
			// Undoes the translate and scale so later drawing on the caller's canvas is not
			// shifted or resized by this icon.
			canvas.Restore();
		}

		/// <summary>
		/// Renders the user-location graphic into a new bitmap; unlike the others it takes a
		/// PaintCodeGradient rather than an int colour.
		/// </summary>
		public static Bitmap ImageOfUserLocation(RectF targetFrame, PaintCodeGradient userLocationOuterFillColor)
		{
			// The bitmap runs from the origin to the frame's right and bottom edges, truncated to
			// whole pixels, so a frame offset enlarges it. For a frame of (10, 10, 50.7, 50.7) the
			// bitmap is 50 by 50. If Right or Bottom truncates to zero or less, CreateBitmap
			// throws.
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			// Always uses AspectFit, so callers of these wrappers cannot pick another resizing
			// behaviour.
			AppStyle.DrawUserLocation(canvas, targetFrame, ResizingBehavior.AspectFit, userLocationOuterFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Fixed-size variant: the Draw method takes no frame, so the bitmap is always 300 by 300,
		/// the size of the design space.
		/// </summary>
		public static Bitmap ImageOfFacebook(int facebookIconTextColor, int facebookButtonColor)
		{
			// ARGB_8888 uses four bytes per pixel, so each 300 by 300 bitmap takes 360,000 bytes;
			// every call allocates a fresh one.
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawFacebook(canvas, facebookIconTextColor, facebookButtonColor);
			return newBitmap;
		}

		/// <summary>
		/// Same fixed 300 by 300 pattern, passing one fill and one text colour through unchanged.
		/// </summary>
		public static Bitmap ImageOfOrView(int fillColor, int textColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawOrView(canvas, fillColor, textColor);
			return newBitmap;
		}

		/// <summary>
		/// Single-colour fixed-size icon; the drawing is left entirely to DrawLogIn.
		/// </summary>
		public static Bitmap ImageOfLogIn(int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawLogIn(canvas, fillColor);
			return newBitmap;
		}

		/// <summary>
		/// Frame-sized marker with an outer and an inner colour; the bitmap size follows the same
		/// right/bottom truncation rule as the other frame-based wrappers.
		/// </summary>
		public static Bitmap ImageOfVehicleMarker(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawVehicleMarker(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Each two-colour fixed-size wrapper from here on forwards fillColor and innerFillColor in
		/// that order to its Draw method.
		/// </summary>
		public static Bitmap ImageOfEmailIcon(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawEmailIcon(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPassword(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPassword(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfUser(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawUser(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfContactNumber(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawContactNumber(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPromocode(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPromocode(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Menu-icon wrappers from here on take a frame and a single colour, all sized by
		/// truncating the frame's Right and Bottom edges.
		/// </summary>
		public static Bitmap ImageOfProfileMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawProfileMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		/// <summary>
		/// The logout wrapper differs only in the Draw method it calls; sizing and AspectFit match
		/// the other menu icons.
		/// </summary>
		public static Bitmap ImageOfLogoutMenuCanvas(RectF targetFrame, int logoutMenuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawLogoutMenuCanvas(canvas, targetFrame, ResizingBehavior.AspectFit, logoutMenuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfCallOperatorMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawCallOperatorMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfAboutMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawAboutMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfFavouritesMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawFavouritesMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfSettingsMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawSettingsMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPromocodeMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPromocodeMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfBookATaxiMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawBookATaxiMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfBookingMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawBookingMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		/// <summary>
		/// Takes menuButtonColor rather than menuIconColor, but it is forwarded in the same colour
		/// position.
		/// </summary>
		public static Bitmap ImageOfMenuIcon(RectF targetFrame, int menuButtonColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuButtonColor);
			return newBitmap;
		}

		public static Bitmap ImageOfHomeMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawHomeMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfShareMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawShareMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfRidePayMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawRidePayMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		public static Bitmap ImageOfParentTrackerMenuIcon(RectF targetFrame, int menuIconColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawParentTrackerMenuIcon(canvas, targetFrame, ResizingBehavior.AspectFit, menuIconColor);
			return newBitmap;
		}

		/// <summary>
		/// Back to fixed 300 by 300 bitmaps for the legal and rating icons; no frame or resizing
		/// behaviour is involved.
		/// </summary>
		public static Bitmap ImageOfTermsNConditionIcon(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawTermsNConditionIcon(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPrivacyPolicyIcon(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPrivacyPolicyIcon(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfDisclaimerIcon(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawDisclaimerIcon(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfRateAppIcon(int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawRateAppIcon(canvas, fillColor, innerFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Forwards the outer colour first and the inner colour second, matching the parameter
		/// order rather than any common convention.
		/// </summary>
		public static Bitmap ImageOfFacebookShare(int facebookOuterFillColor, int shareInnerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawFacebookShare(canvas, facebookOuterFillColor, shareInnerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfFriends(int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawFriends(canvas, fillColor);
			return newBitmap;
		}

		/// <summary>
		/// Takes the inner share colour first and the outer colour second, the reverse of the
		/// Facebook variant; both are forwarded in the same order they arrive.
		/// </summary>
		public static Bitmap ImageOfTwitterShare(int shareInnerFillColor, int twitterOuterFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawTwitterShare(canvas, shareInnerFillColor, twitterOuterFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Both colours here are inner fills; they are passed to DrawMessageShare in the order
		/// received.
		/// </summary>
		public static Bitmap ImageOfMessageShare(int shareInnerFillColor, int messageInnerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawMessageShare(canvas, shareInnerFillColor, messageInnerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfEmailShare(int shareInnerFillColor, int emailOuterFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawEmailShare(canvas, shareInnerFillColor, emailOuterFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Settings-style wrappers from here on combine frame-based sizing and AspectFit with a
		/// fill and an inner colour.
		/// </summary>
		public static Bitmap ImageOfCreditStatusIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawCreditStatusIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfNotificationsSettingsIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawNotificationsSettingsIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfBookingsSettingsIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawBookingsSettingsIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPaymentSettingsCashIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPaymentSettingsCashIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPaymentSettingsCardIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPaymentSettingsCardIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPaymentSettingsAccountIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPaymentSettingsAccountIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfCartypeSettingsIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawCartypeSettingsIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfTipSettingsIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawTipSettingsIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfDriverSettingIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawDriverSettingIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Same frame-based, two-colour pattern as the settings icons above.
		/// </summary>
		public static Bitmap ImageOfSearchIcon(RectF targetFrame, int fillColor, int innerFillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawSearchIcon(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor, innerFillColor);
			return newBitmap;
		}

		/// <summary>
		/// Carousel and payment-type wrappers take a frame and one colour; the bitmap again covers
		/// the origin to the frame's truncated right and bottom edges.
		/// </summary>
		public static Bitmap ImageOfRidePayCarousel(RectF targetFrame, int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawRidePayCarousel(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfPaymentTypeCredit(RectF targetFrame, int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawPaymentTypeCredit(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfCarTypeCarouselCanvas(RectF targetFrame, int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawCarTypeCarouselCanvas(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor);
			return newBitmap;
		}

		public static Bitmap ImageOfEstimateFareCarouselCanvas(RectF targetFrame, int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawEstimateFareCarouselCanvas(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor);
			return newBitmap;
		}

		/// <summary>
		/// Last carousel wrapper; like every ImageOf method it returns the bitmap without recycling
		/// or caching it, leaving its lifetime to the caller.
		/// </summary>
		public static Bitmap ImageOfRemarksCarouselCanvas(RectF targetFrame, int fillColor)
		{
			Bitmap newBitmap = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(newBitmap);
			AppStyle.DrawRemarksCarouselCanvas(canvas, targetFrame, ResizingBehavior.AspectFit, fillColor);
			return newBitmap;
		}
	}
}
