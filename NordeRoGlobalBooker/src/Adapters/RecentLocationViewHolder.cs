using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// Header holders set only LblHeader, and address holders set only the two address labels.
    /// </summary>
    public class RecentLocationViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblHeader{ get;  }

        public TextView LblAddressLine1{ get;  }
        public TextView LblAddressLine2{ get;  }

        public RecentLocationViewHolder(View itemView, int viewType, Action<int> listener) : base(itemView)
        {
            if (viewType == 0)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
            }
            else
            {
                LblAddressLine1 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine1);
                LblAddressLine2 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine2);
                // The header row gets no click handler, so the listener never receives position 0.
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
        }
    }
}
