/*
 * Shows a booking's details as a list of typed rows. Each position's item type is also its view
 * type, so the ETA, pickup time and tracker rows get their own layouts and every other type shares
 * one. On each bind the adapter fetches the current details through the supplied function, then
 * writes the row's title from Titles and its value from the matching details property. A row click
 * comes back from the view holder as a position, which is mapped to that row's item type for the
 * callback.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// The rows of a booking's details, one per item type in list order, each a title and the
    /// value the details screen describes for it (the car number row has none). The list is read
    /// again on every rebind, so callers change it in place. A tap reports the row's type.
    /// </summary>
    public class BookingDetailsListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Title string for each item type. Every type that can appear in the list needs an entry
        /// here, because binding indexes this dictionary directly and a missing type throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<BookingItemType, int> Titles = new Dictionary<BookingItemType, int>
        {
            { BookingItemType.Details, Resource.String.details },
            { BookingItemType.Eta, Resource.String.eta },
            { BookingItemType.PickupTime, Resource.String.pickup_time },
            { BookingItemType.BookingNumber, Resource.String.booking },
            { BookingItemType.SplitPayment, Resource.String.split_fare },
            { BookingItemType.TrackMyTaxi, Resource.String.track_my_taxi },
            { BookingItemType.PaymentType, Resource.String.payment_type },
            { BookingItemType.CarType, Resource.String.car_type },
            { BookingItemType.CarNumber, Resource.String.car_number },
            { BookingItemType.Tip, Resource.String.tip },
            { BookingItemType.Remarks, Resource.String.remarks },
            { BookingItemType.Bid, Resource.String.bid },
            { BookingItemType.Quote, Resource.String.quote },
            { BookingItemType.PreferredService, Resource.String.preferred_service },
            { BookingItemType.PreferredDriver, Resource.String.preferred_driver },
            { BookingItemType.Promocode, Resource.String.promocode },
        };

        /// <summary>
        /// Kept as the caller's own list, so adding or removing types there changes what the
        /// adapter shows once the caller notifies it.
        /// </summary>
        private readonly List<BookingItemType> _itemTypes;
        /// <summary>
        /// Called on every bind rather than read once, so a rebind picks up the latest details. If
        /// it is null, or returns null, each value below is set from null.
        /// </summary>
        private readonly Func<IBookingDetails> _bookingDetails;
        private readonly Action<BookingItemType> _callbackAction;

        public BookingDetailsListAdapter(List<BookingItemType> itemTypes, Func<IBookingDetails> bookingDetails, Action<BookingItemType> callbackAction)
        {
            _itemTypes = itemTypes;
            _bookingDetails = bookingDetails;
            _callbackAction = callbackAction;
        }

        public override int ItemCount => _itemTypes?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            // Each item type is its own view type, so rows of different types are never recycled
            // into each other, even when they share the default layout.
            return (int)_itemTypes[position];
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int layout;
            switch ((BookingItemType)viewType)
            {
                case BookingItemType.Eta:
                    layout = Resource.Layout.BookingEtaItemLayout;
                    break;
                case BookingItemType.PickupTime:
                    layout = Resource.Layout.BookingPickupTimeItemLayout;
                    break;
                case BookingItemType.TrackMyTaxi:
                    layout = Resource.Layout.BookingParentTrackerItemLayout;
                    break;
                default:
                    layout = Resource.Layout.BookingDetailsItemLayout;
                    break;
            }
            var itemView = LayoutInflater.From(parent.Context).Inflate(layout, parent, false);
            // The handler gets the holder's position at tap time. NoPosition (-1) comes while a
            // row is being removed or laid out, and it is dropped before it can index the list.
            return new BookingDetailsViewHolder(itemView, position => { if (position == RecyclerView.NoPosition) return; _callbackAction?.Invoke(_itemTypes[position]); });
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is BookingDetailsViewHolder viewHolder))
            {
                return;
            }

            var itemType = _itemTypes[position];
            var details = _bookingDetails?.Invoke();
            // The title is rewritten on every bind because a recycled holder keeps the text of the
            // row it held before.
            viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Titles[itemType]);
            switch (itemType)
            {
                case BookingItemType.Details:
                    // The details row sets only the visibility of its extra view and leaves its
                    // value label untouched. A HideDetailsViewVisible of null or false both hide
                    // the view.
                    viewHolder.HideDetailsView.Visibility = details?.HideDetailsViewVisible == true ? ViewStates.Visible : ViewStates.Gone;
                    break;
                case BookingItemType.Eta:
                    viewHolder.LblEta.SetText(details?.EtaDescription, TextView.BufferType.Spannable);
                    break;
                case BookingItemType.PickupTime:
                    viewHolder.LblPickupTime.Text = details?.PickupTimeDescription;
                    break;
                case BookingItemType.TrackMyTaxi:
                    // The tracker icon is drawn into a 60 by 60 frame in the icon fill colour and
                    // is given the same description that the label below it shows.
                    viewHolder.ImgTrackerCount.SetImageBitmap(AppStyle.ImageOfTrackMyTaxi(new RectF(0, 0, 60, 60),
                        ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), details?.ParentTrackerDescription));
                    viewHolder.LblDetail.Text = details?.ParentTrackerDescription;
                    break;
                default:
                    // Every other type, such as booking number, payment or car type, takes its
                    // value from Description. Types it has no case for, such as the car number,
                    // get null and so show an empty label.
                    viewHolder.LblDetail.Text = Description(itemType, details);
                    break;
            }
        }

        private static string Description(BookingItemType itemType, IBookingDetails details)
        {
            switch (itemType)
            {
                case BookingItemType.BookingNumber:
                    return details?.BookingNumberDescription;
                case BookingItemType.SplitPayment:
                    return details?.BookingSplitPaymentDescription;
                case BookingItemType.PaymentType:
                    return details?.PaymentDescription;
                case BookingItemType.CarType:
                    return details?.CarTypeDescription;
                case BookingItemType.Tip:
                    return details?.TipDescription;
                case BookingItemType.Remarks:
                    return details?.RemarksDescription;
                case BookingItemType.Bid:
                    return details?.BidDescription;
                case BookingItemType.Quote:
                    return details?.QuoteDescription;
                case BookingItemType.PreferredService:
                    return details?.PreferredServiceDescription;
                case BookingItemType.PreferredDriver:
                    return details?.PreferredDriverDescription;
                case BookingItemType.Promocode:
                    return details?.PromoCodeDescription;
                default:
                    return null;
            }
        }
    }
}
