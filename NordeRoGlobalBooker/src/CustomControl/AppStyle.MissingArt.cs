/*
 * Gives AppStyle a set of icon entry points shaped like its other icons: a canvas, a target frame,
 * a ResizingBehavior and one or two colours. The long forms have empty bodies and leave the canvas
 * as it was. The short forms fix the frame at 0,0 to 300,300 with AspectFit and pass their colours
 * through in order, so the first colour lands in fillColor and the second in innerFillColor.
 * ImageOfCircleView wraps DrawCircleView in a bitmap sized to the frame and hands that bitmap
 * back.
 */
using Android.Graphics;

namespace NordeRo.GlobalBooker.CustomControl
{
    /// <summary>
    /// The icons whose art is missing from the project. Each Draw method is a blank placeholder
    /// with the signature its callers use and draws nothing; the short forms pass the 300 by 300
    /// design frame on to the long form, as the other icons do.
    /// </summary>
    public partial class AppStyle
    {
        #region Missing art
        /// <summary>
        /// Empty body, like every method in this region. It returns at once for any frame,
        /// including an empty or inverted one, and nothing is drawn, saved, restored, translated or
        /// clipped on the canvas.
        /// </summary>
        public static void DrawBidCarouselCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        /// <summary>
        /// Two-colour form, matching the other settings icons: fillColor and innerFillColor are
        /// accepted but neither is read.
        /// </summary>
        public static void DrawBookingsSettingsIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawCameraIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawCarTypeCarouselCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawCardIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawCartypeSettingsIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawCreditStatusIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawDisclaimerIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        /// <summary>
        /// One-colour form. The resizing argument is ignored here too, so AspectFit and any other
        /// ResizingBehavior give the same result.
        /// </summary>
        public static void DrawDismissIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawDownArrowCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawDriverSettingIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawEmailIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawEmailShare(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        /// <summary>
        /// A caller can pass any Canvas, including one backed by a bitmap from an ImageOf method,
        /// and that bitmap comes back with its pixels unchanged.
        /// </summary>
        public static void DrawEstimateFareCarouselCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawFacebookShare(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawFastTrackFeeCarouselCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawFavouriteLocation(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawFriends(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawHomeLocation(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawInfoIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawLogIn(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawMessageShare(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawNotificationsSettingsIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        /// <summary>
        /// Takes menuIconColor instead of fillColor, as do DrawRidePayMenuIcon and
        /// DrawShareMenuIcon below. A caller that uses named arguments must use that name.
        /// </summary>
        public static void DrawParentTrackerMenuIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
        }

        public static void DrawPaymentSettingsAccountIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawPaymentSettingsCardIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawPaymentSettingsCashIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawPaymentTypeAccount(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawPaymentTypeCash(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawPaymentTypeCredit(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawPreferredService(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        /// <summary>
        /// Has a short form further down. Through either form the result is the same: nothing
        /// drawn.
        /// </summary>
        public static void DrawPrivacyPolicyIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawPromocodeCarousel(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawRateAppIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawRemarksCarouselCanvas(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawRidePayCarousel(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawRidePayMenuIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
        }

        public static void DrawSearchIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawShareMenuIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int menuIconColor)
        {
        }

        public static void DrawSignUp(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor)
        {
        }

        public static void DrawTermsNConditionIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawTipSettingsIcon(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        public static void DrawTwitterShare(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        /// <summary>
        /// The marker takes two colours like the location icons around it, and it has no short form
        /// in this file, so callers must supply a frame and a ResizingBehavior themselves.
        /// </summary>
        public static void DrawVehicleMarker(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }

        /// <summary>
        /// Last of the empty long forms. Only some of the icons in this region have a three- or
        /// two-argument overload below; the rest are reached only through this long signature.
        /// </summary>
        public static void DrawWorkLocation(Canvas context, RectF targetFrame, ResizingBehavior resizing, int fillColor, int innerFillColor)
        {
        }
        #endregion

        #region Short forms
        /// <summary>
        /// Overload resolution picks the five-argument DrawDisclaimerIcon by argument count. That
        /// overload is empty, so this call also leaves the canvas unchanged.
        /// </summary>
        public static void DrawDisclaimerIcon(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawDisclaimerIcon(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// Same pattern: a fixed 300 by 300 frame with AspectFit, and both colours are passed on
        /// unchanged.
        /// </summary>
        public static void DrawEmailIcon(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawEmailIcon(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// shareInnerFillColor goes to fillColor and emailOuterFillColor goes to innerFillColor.
        /// </summary>
        public static void DrawEmailShare(Canvas canvas, int shareInnerFillColor, int emailOuterFillColor)
        {
            DrawEmailShare(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, shareInnerFillColor, emailOuterFillColor);
        }

        /// <summary>
        /// facebookOuterFillColor goes to fillColor and shareInnerFillColor goes to innerFillColor,
        /// which is the reverse of the share-colour position in the email and Twitter forms.
        /// </summary>
        public static void DrawFacebookShare(Canvas canvas, int facebookOuterFillColor, int shareInnerFillColor)
        {
            DrawFacebookShare(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, facebookOuterFillColor, shareInnerFillColor);
        }

        /// <summary>
        /// One-colour short form: only fillColor is forwarded, to the four-colour-free long form
        /// above.
        /// </summary>
        public static void DrawFriends(Canvas canvas, int fillColor)
        {
            DrawFriends(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor);
        }

        /// <summary>
        /// shareInnerFillColor goes to fillColor and messageInnerFillColor goes to innerFillColor.
        /// </summary>
        public static void DrawMessageShare(Canvas canvas, int shareInnerFillColor, int messageInnerFillColor)
        {
            DrawMessageShare(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, shareInnerFillColor, messageInnerFillColor);
        }

        /// <summary>
        /// Forwards fillColor and innerFillColor unchanged to the five-argument DrawPassword, with
        /// the same fixed frame and AspectFit.
        /// </summary>
        public static void DrawPassword(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawPassword(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// Forwards to the empty long form above, so the result is identical to calling it directly
        /// with a 300 by 300 frame.
        /// </summary>
        public static void DrawPrivacyPolicyIcon(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawPrivacyPolicyIcon(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// Same forwarding, with both colours kept in their positions.
        /// </summary>
        public static void DrawRateAppIcon(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawRateAppIcon(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// Same forwarding, to the empty long form above.
        /// </summary>
        public static void DrawTermsNConditionIcon(Canvas canvas, int fillColor, int innerFillColor)
        {
            DrawTermsNConditionIcon(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, fillColor, innerFillColor);
        }

        /// <summary>
        /// shareInnerFillColor goes to fillColor and twitterOuterFillColor goes to innerFillColor.
        /// </summary>
        public static void DrawTwitterShare(Canvas canvas, int shareInnerFillColor, int twitterOuterFillColor)
        {
            DrawTwitterShare(canvas, new RectF(0, 0, 300, 300), ResizingBehavior.AspectFit, shareInnerFillColor, twitterOuterFillColor);
        }
        #endregion

        /// <summary>
        /// Draws the circle into a new bitmap that reaches to the frame's right and bottom edges,
        /// like the other ImageOf methods.
        /// </summary>
        public static Bitmap ImageOfCircleView(RectF targetFrame, int fillColor)
        {
            // Sizes come from truncating Right and Bottom. A frame of 10,10 to 110.9,60.5 gives a
            // 110 by 60 bitmap, which takes 26,400 bytes at four bytes per pixel. If either size
            // truncates to 0 or less, CreateBitmap throws.
            Bitmap output = Bitmap.CreateBitmap((int)targetFrame.Right, (int)targetFrame.Bottom, Bitmap.Config.Argb8888);
            // The canvas writes straight into output, so whatever DrawCircleView draws ends up in
            // the returned bitmap.
            Canvas context = new Canvas(output);
            // The frame is passed unshifted, so the drawing sits at the frame's own offset and the
            // area left of and above the frame stays transparent.
            DrawCircleView(context, targetFrame, ResizingBehavior.AspectFit, fillColor);
            // The caller owns the returned bitmap and decides when to recycle it.
            return output;
        }
    }
}
