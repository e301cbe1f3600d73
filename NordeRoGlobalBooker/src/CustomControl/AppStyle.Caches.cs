/*
 * Preallocates, for each icon or canvas, one shared set of Android drawing objects held in static
 * fields of classes nested in AppStyle. Each set has a Paint, a fixed OriginalFrame, an empty
 * ResizedFrame, and one RectF with a matching Path for each named shape. The static field
 * initializers create every object once, so any drawing code that uses these caches reuses and
 * mutates the same instances instead of allocating them per call. Each nested class owns its own
 * instances, so two classes with the same field names never share an object. The fields are not
 * readonly, so an object assigned to one of them anywhere in the assembly is what every later
 * reader gets.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace NordeRo.GlobalBooker.CustomControl
{
	public partial class AppStyle
	{ 

		/// <summary>
		/// Holds five Bezier RectF/Path pairs. RidePayCarousel and WorkLocation declare the same
		/// five field names, but each class gets its own objects, so changing one cache leaves the
		/// others untouched.
		/// </summary>
		internal static class CacheForRidePayMenuIcon
		{
			/// <summary>
			/// The static initializer runs before the class's fields are first read, so the first
			/// access creates this Paint and the other Android objects below. It starts with
			/// Android's default Paint settings, which leave the anti-alias flag off. Because there
			/// is a single instance per class, a color or style set on it is still in place for
			/// whoever reads it next.
			/// </summary>
			internal static Paint Paint = new Paint();
			/// <summary>
			/// The reference frame is the square from (0,0) to (300,300), so both its Width() and
			/// Height() are 300.
			/// </summary>
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			/// <summary>
			/// Starts as the empty rectangle (0,0,0,0), unlike OriginalFrame, so reading it before
			/// anything sets it gives zero width and height.
			/// </summary>
			internal static RectF ResizedFrame = new RectF();
			/// <summary>
			/// Each shape gets a RectF and a Path declared side by side, tied only by their shared
			/// name prefix. Both start empty: the Path has no contours and the RectF is all zeros.
			/// </summary>
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
			internal static RectF Bezier5Rect = new RectF();
			internal static Path Bezier5Path = new Path();
		}

		/// <summary>
		/// The largest cache here, with 17 RectF/Path pairs: two ovals, eleven Beziers and four
		/// rectangles, plus its own Paint and two frames.
		/// </summary>
		internal static class CacheForParentTrackerMenuIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			/// <summary>
			/// Oval numbering here starts at 3, and the numbers in these names don't follow
			/// declaration order. They are plain labels, so any code that matches fields across
			/// classes has to use the exact names.
			/// </summary>
			internal static RectF Oval3Rect = new RectF();
			internal static Path Oval3Path = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Oval4Rect = new RectF();
			internal static Path Oval4Path = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
			internal static RectF Bezier5Rect = new RectF();
			internal static Path Bezier5Path = new Path();
			internal static RectF Bezier6Rect = new RectF();
			internal static Path Bezier6Path = new Path();
			internal static RectF Rectangle2Rect = new RectF();
			internal static Path Rectangle2Path = new Path();
			internal static RectF Bezier7Rect = new RectF();
			internal static Path Bezier7Path = new Path();
			internal static RectF Rectangle3Rect = new RectF();
			internal static Path Rectangle3Path = new Path();
			internal static RectF Bezier8Rect = new RectF();
			internal static Path Bezier8Path = new Path();
			internal static RectF Bezier9Rect = new RectF();
			internal static Path Bezier9Path = new Path();
			internal static RectF Rectangle4Rect = new RectF();
			internal static Path Rectangle4Path = new Path();
			internal static RectF Bezier10Rect = new RectF();
			internal static Path Bezier10Path = new Path();
			internal static RectF Bezier11Rect = new RectF();
			internal static Path Bezier11Path = new Path();
		}

		/// <summary>
		/// Four Bezier pairs, numbered in sequence from Bezier to Bezier4.
		/// </summary>
		internal static class CacheForTermsNConditionIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
		}

		/// <summary>
		/// Three Bezier pairs named Bezier, Bezier3 and Bezier4, with no Bezier2 field. Code
		/// written against TermsNConditionIcon's field names therefore would not compile against
		/// this class.
		/// </summary>
		internal static class CacheForPrivacyPolicyIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
		}

		/// <summary>
		/// One oval pair and one Bezier pair. RateAppIcon, FacebookShare, TwitterShare, EmailShare,
		/// BookingsSettingsIcon, PaymentSettingsCashIcon, CartypeSettingsIcon, TipSettingsIcon,
		/// DriverSettingIcon and SearchIcon all declare this same Oval-then-Bezier set, eleven
		/// classes in all.
		/// </summary>
		internal static class CacheForDisclaimerIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForRateAppIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForFacebookShare
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// Holds a single Bezier pair. This is the smallest shape set, shared with
		/// CarTypeCarouselCanvas, FastTrackFeeCarouselCanvas and DownArrowCanvas.
		/// </summary>
		internal static class CacheForFriends
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForTwitterShare
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// Three pairs: Oval, Bezier1 and Bezier. Bezier1 and Bezier are two distinct fields with
		/// their own objects despite the similar names.
		/// </summary>
		internal static class CacheForMessageShare
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF Bezier1Rect = new RectF();
			internal static Path Bezier1Path = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForEmailShare
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// An oval pair followed by two Bezier pairs, Bezier and Bezier2.
		/// </summary>
		internal static class CacheForCreditStatusIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
		}

		/// <summary>
		/// Three pairs, one each of Bezier, Oval and Rectangle, declared in that order.
		/// </summary>
		internal static class CacheForInfoIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
		}

		/// <summary>
		/// Five pairs: Oval and Oval2, then Bezier, Bezier3 and Bezier4, again with no Bezier2
		/// field.
		/// </summary>
		internal static class CacheForNotificationsSettingsIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF Oval2Rect = new RectF();
			internal static Path Oval2Path = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
		}

		internal static class CacheForBookingsSettingsIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForPaymentSettingsCashIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// Four pairs: an oval, a Bezier and two rectangles.
		/// </summary>
		internal static class CacheForPaymentSettingsCardIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
			internal static RectF Rectangle2Rect = new RectF();
			internal static Path Rectangle2Path = new Path();
		}

		/// <summary>
		/// Declares the same three field names as PaymentTypeAccount (Oval, Bezier and Oval2), yet
		/// each class creates its own objects. Mutating a Path here does not affect the other
		/// class.
		/// </summary>
		internal static class CacheForPaymentSettingsAccountIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Oval2Rect = new RectF();
			internal static Path Oval2Path = new Path();
		}

		internal static class CacheForCartypeSettingsIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForTipSettingsIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForDriverSettingIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForSearchIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// Five Bezier pairs like RidePayMenuIcon. Its frames are the same 300 by 300 square, but
		/// they are separate RectF instances.
		/// </summary>
		internal static class CacheForRidePayCarousel
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
			internal static RectF Bezier5Rect = new RectF();
			internal static Path Bezier5Path = new Path();
		}

		/// <summary>
		/// One Bezier pair and two rectangle pairs, Rectangle and Rectangle2.
		/// </summary>
		internal static class CacheForPaymentTypeCredit
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
			internal static RectF Rectangle2Rect = new RectF();
			internal static Path Rectangle2Path = new Path();
		}

		internal static class CacheForCarTypeCarouselCanvas
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// Two Bezier pairs, the same field set as BidCarouselCanvas.
		/// </summary>
		internal static class CacheForEstimateFareCarouselCanvas
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
		}

		/// <summary>
		/// One Bezier pair and three rectangle pairs numbered from Rectangle to Rectangle3.
		/// </summary>
		internal static class CacheForRemarksCarouselCanvas
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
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

		/// <summary>
		/// Three ovals named Oval2, Oval4 and Oval6, plus one Bezier. There is no plain Oval field
		/// in this class.
		/// </summary>
		internal static class CacheForPaymentTypeCash
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF Oval2Rect = new RectF();
			internal static Path Oval2Path = new Path();
			internal static RectF Oval4Rect = new RectF();
			internal static Path Oval4Path = new Path();
			internal static RectF Oval6Rect = new RectF();
			internal static Path Oval6Path = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForBidCarouselCanvas
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
		}

		internal static class CacheForFastTrackFeeCarouselCanvas
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		internal static class CacheForPaymentTypeAccount
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Oval2Rect = new RectF();
			internal static Path Oval2Path = new Path();
		}

		/// <summary>
		/// A Bezier pair, an oval pair and a second Bezier pair, declared in that order.
		/// </summary>
		internal static class CacheForPromocodeCarousel
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
		}

		/// <summary>
		/// Three Bezier pairs declared as Bezier5, Bezier6 and then Bezier4. There is no Bezier,
		/// Bezier2 or Bezier3 field here.
		/// </summary>
		internal static class CacheForPreferredService
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF Bezier5Rect = new RectF();
			internal static Path Bezier5Path = new Path();
			internal static RectF Bezier6Rect = new RectF();
			internal static Path Bezier6Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
		}

		/// <summary>
		/// The only cache in this file whose reference frame is not a square; it holds a single
		/// Bezier pair.
		/// </summary>
		internal static class CacheForDownArrowCanvas
		{
			internal static Paint Paint = new Paint();
			/// <summary>
			/// Width() is 300 and Height() is 130. A rectangle of 600 by 260 has the same 300:130
			/// proportion, while a square does not.
			/// </summary>
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 130);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
		}

		/// <summary>
		/// One oval pair and one rectangle pair.
		/// </summary>
		internal static class CacheForDismissIcon
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF OvalRect = new RectF();
			internal static Path OvalPath = new Path();
			internal static RectF RectangleRect = new RectF();
			internal static Path RectanglePath = new Path();
		}

		/// <summary>
		/// Five Bezier pairs, the third class here with exactly RidePayMenuIcon's field set, backed
		/// by its own objects.
		/// </summary>
		internal static class CacheForWorkLocation
		{
			internal static Paint Paint = new Paint();
			internal static RectF OriginalFrame = new RectF(0, 0, 300, 300);
			internal static RectF ResizedFrame = new RectF();
			internal static RectF BezierRect = new RectF();
			internal static Path BezierPath = new Path();
			internal static RectF Bezier2Rect = new RectF();
			internal static Path Bezier2Path = new Path();
			internal static RectF Bezier3Rect = new RectF();
			internal static Path Bezier3Path = new Path();
			internal static RectF Bezier4Rect = new RectF();
			internal static Path Bezier4Path = new Path();
			internal static RectF Bezier5Rect = new RectF();
			internal static Path Bezier5Path = new Path();
		}

	}

}
