using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// One carousel card: its icon, its caption and, on the fare estimate card only, the progress
    /// bar (null on the other cards).
    /// </summary>
    public class CarousalCardViewHolder : RecyclerView.ViewHolder
    {
        public ImageView ImgItem { get; }
        public TextView LblCarousal { get; }
        public ProgressBar EstimateProgressBar { get; }

        public CarousalCardViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            ImgItem = itemView.FindViewById<ImageView>(Resource.Id.imgItem);
            LblCarousal = itemView.FindViewById<TextView>(Resource.Id.lblCarousal);
            EstimateProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.estimateProgressBar);
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
