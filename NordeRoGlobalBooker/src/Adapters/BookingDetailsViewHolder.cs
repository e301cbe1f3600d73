using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// One row of a booking's details. Every row has a title and a value; the ETA, pickup time,
    /// tracker and details rows each have one more view, which is null on the other rows.
    /// </summary>
    public class BookingDetailsViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblTitle { get; }
        public TextView LblDetail { get; }
        public TextView LblEta { get; }
        public TextView LblPickupTime { get; }
        public ImageView ImgTrackerCount { get; }
        public View HideDetailsView { get; }

        public BookingDetailsViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
            LblDetail = itemView.FindViewById<TextView>(Resource.Id.lblDetail);
            LblEta = itemView.FindViewById<TextView>(Resource.Id.lblEta);
            LblPickupTime = itemView.FindViewById<TextView>(Resource.Id.lblPickupTime);
            ImgTrackerCount = itemView.FindViewById<ImageView>(Resource.Id.imgTrackerCount);
            HideDetailsView = itemView.FindViewById<View>(Resource.Id.hideDetailsView);
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
