/*
 * Builds and binds the home screen's feature cards. Each card's view type is its feature type, so
 * the fare estimate card gets its own layout with a progress bar while the others share one. Every
 * bind reads the booking and estimate afresh through the home-fragment function, chooses a caption
 * and whether the card is in use, and draws the icon in the matching colour. Taps go back through
 * the same function to the fragment's handler for that feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// The home screen's carousel: one card per booking feature, in list order, each captioned
    /// with the booking's current choice where it has one (car type, payment method, tip, promo
    /// code, estimate) and otherwise with the feature's name. A card whose option is in use is
    /// drawn in the highlight colour. A tap calls the home screen's handler for that feature.
    /// </summary>
    public class CarousalCardAdapter : RecyclerView.Adapter
    {
        private readonly List<BookingFeature> _bookingFeatures;
        private readonly Func<HomeFragment> _homeFragment;
        /// <summary>
        /// True while an estimate is being fetched. Only the estimate card reads it, to show its
        /// progress bar.
        /// </summary>
        private bool _estimating;

        public CarousalCardAdapter(List<BookingFeature> bookingFeatures, Func<HomeFragment> homeFragment)
        {
            _bookingFeatures = bookingFeatures;
            _homeFragment = homeFragment;
        }

        public override int ItemCount => _bookingFeatures?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            return (int)_bookingFeatures[position].BookingFeatureType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var layout = viewType == (int)BookingFeatureType.FareEstimate ? Resource.Layout.EstimateFareItem : Resource.Layout.CarousalItem;
            var itemView = LayoutInflater.From(parent.Context).Inflate(layout, parent, false);
            return new CarousalCardViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is CarousalCardViewHolder cardViewHolder))
            {
                return;
            }

            var feature = _bookingFeatures[position];
            // The fragment and booking are fetched on every bind, so NotifyDataSetChanged is
            // enough to refresh captions after the booking changes. With no fragment, every card
            // shows its plain name in the normal colour.
            var fragment = _homeFragment?.Invoke();
            var booking = fragment?.CurBooking;
            var caption = feature.Description;
            var inUse = false;
            switch (feature.BookingFeatureType)
            {
                case BookingFeatureType.FareEstimate:
                    // The estimate counts as set when its text form is not blank. For example, a
                    // null estimate, or one whose ToString gives an empty string, leaves the card
                    // named and uncoloured.
                    inUse = !string.IsNullOrWhiteSpace(fragment?.Estimate?.ToString());
                    caption = inUse ? fragment.Estimate.ToString() : caption;
                    cardViewHolder.EstimateProgressBar.Visibility = _estimating ? ViewStates.Visible : ViewStates.Gone;
                    break;
                case BookingFeatureType.Tips:
                    // A null tip or booking compares as false, so only a positive amount
                    // highlights the card and shows the tip's name.
                    inUse = booking?.Tip?.Amount > 0;
                    caption = inUse ? booking.Tip.Name : caption;
                    break;
                case BookingFeatureType.CarType:
                    // Car type and payment method change only the caption and are never
                    // highlighted.
                    caption = fragment?.CarTypeAlias() ?? caption;
                    break;
                case BookingFeatureType.Remarks:
                    // Remarks and preferred service are highlighted when set but keep the
                    // feature's name as their caption.
                    inUse = !string.IsNullOrWhiteSpace(booking?.Pickup?.Remark?.Name);
                    break;
                case BookingFeatureType.PaymentMethod:
                    // Takes the label of the first payment facility in the booking's fleet that
                    // matches the booking's method. No fleet, no facilities or no match falls back
                    // to the feature's name.
                    caption = fragment?.BookingFleet()?.BookingPaymentFacilities?.FirstOrDefault(f => f.PaymentFacility == booking?.PaymentMethod)?.Label ?? caption;
                    break;
                case BookingFeatureType.PreferredService:
                    inUse = booking?.IsPreferredService == true;
                    break;
                case BookingFeatureType.PromoCode:
                    inUse = !string.IsNullOrWhiteSpace(booking?.PromoCode);
                    caption = inUse ? booking.PromoCode : caption;
                    break;
            }

            cardViewHolder.LblCarousal.Text = caption;
            // In-use cards take the highlight colour resource. The normal colour is parsed from a
            // string resource, which must hold a colour string that Color.ParseColor accepts or
            // binding throws.
            var color = inUse ? ContextCompat.GetColor(Application.Context, Resource.Color.carousalHighlightColor)
                              : Color.ParseColor(Application.Context.Resources.GetString(Resource.String.carousalNormalColor));
            cardViewHolder.ImgItem.SetImageBitmap(Icon(feature.BookingFeatureType, booking?.PaymentMethod, color));
        }

        /// <summary>
        /// Shows the home screen's Estimate (which it sets first) on the estimate card; estimating
        /// shows its progress bar instead.
        /// </summary>
        public void UpdateEstimate(ServiceEstimateResponseData estimate, bool estimating)
        {
            _estimating = estimating;
            // Rebinds every card, not only the estimate card, so all captions and colours are read
            // again from the home screen.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Clears the estimate card back to its plain name.
        /// </summary>
        public void ResetEstimate()
        {
            // The progress bar hides, but the card goes back to its name only if the home screen's
            // Estimate is also blank by then, since the caption is read from there.
            UpdateEstimate(null, false);
        }

        private static Bitmap Icon(BookingFeatureType featureType, BookingPaymentMethod? paymentMethod, int color)
        {
            var frame = new RectF(0, 0, 60, 60);
            switch (featureType)
            {
                case BookingFeatureType.FareEstimate:
                    return AppStyle.ImageOfEstimateFareCarouselCanvas(frame, color);
                case BookingFeatureType.Tips:
                    return AppStyle.ImageOfFastTrackFeeCarouselCanvas(frame, color);
                case BookingFeatureType.CarType:
                    return AppStyle.ImageOfCarTypeCarouselCanvas(frame, color);
                case BookingFeatureType.Remarks:
                    return AppStyle.ImageOfRemarksCarouselCanvas(frame, color);
                case BookingFeatureType.PaymentMethod:
                    // Card and Account have their own icons. Any other method, or no method at
                    // all, draws the cash icon.
                    return paymentMethod == BookingPaymentMethod.Card ? AppStyle.ImageOfPaymentTypeCredit(frame, color)
                         : paymentMethod == BookingPaymentMethod.Account ? AppStyle.ImageOfPaymentTypeAccount(frame, color)
                         : AppStyle.ImageOfPaymentTypeCash(frame, color);
                case BookingFeatureType.Bid:
                    return AppStyle.ImageOfBidCarouselCanvas(frame, color);
                case BookingFeatureType.PreferredService:
                    return AppStyle.ImageOfPreferredService(frame, color);
                // Promo code, and any feature type with no case here, share the promo code icon.
                default:
                    return AppStyle.ImageOfPromocodeCarousel(frame, color);
            }
        }

        private void OnClick(int position)
        {
            // NoPosition (-1) means the row is leaving or not yet laid out, so the tap is ignored.
            // With no fragment, or with a feature type that has no case, a tap also does nothing.
            if (position == RecyclerView.NoPosition) return;
            var fragment = _homeFragment?.Invoke();
            switch (_bookingFeatures[position].BookingFeatureType)
            {
                case BookingFeatureType.FareEstimate:
                    fragment?.EstimatePressed();
                    break;
                case BookingFeatureType.Tips:
                    fragment?.TipsPressed();
                    break;
                case BookingFeatureType.CarType:
                    fragment?.CarTypePressed();
                    break;
                case BookingFeatureType.Remarks:
                    fragment?.RemarksPressed();
                    break;
                case BookingFeatureType.PaymentMethod:
                    fragment?.PaymentMethodPressed();
                    break;
                case BookingFeatureType.Bid:
                    fragment?.BidPressed();
                    break;
                case BookingFeatureType.PreferredService:
                    fragment?.PreferredServicePressed();
                    break;
                case BookingFeatureType.PromoCode:
                    fragment?.PromocodePressed();
                    break;
            }
        }
    }
}
