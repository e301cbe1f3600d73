/*
 * Holds the views of one bookings-list row and looks up only the labels that the row's layout has.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// A group header row (only LblHeader is set) or a booking row (the other labels, and a tap
    /// handler).
    /// </summary>
    public class BookingsViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblHeader { get; }
        public TextView TxtBookingTitle { get; }
        public TextView TxtStatus { get; }
        public TextView LblAddressLine1 { get; }
        public TextView LblAddressLine2 { get; }

        public BookingsViewHolder(View itemView, bool isHeader, Action<int> listener) : base(itemView)
        {
            // Header rows look up just the header label and return early. Their booking labels
            // stay null and no click handler is attached, so a tap on a header does nothing.
            if (isHeader)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
                return;
            }
            TxtBookingTitle = itemView.FindViewById<TextView>(Resource.Id.txtBookingTitle);
            TxtStatus = itemView.FindViewById<TextView>(Resource.Id.txtStatus);
            LblAddressLine1 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine1);
            LblAddressLine2 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine2);
            // AdapterPosition is read when the tap happens, so the adapter gets the row's current
            // position even after the list has shifted.
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
