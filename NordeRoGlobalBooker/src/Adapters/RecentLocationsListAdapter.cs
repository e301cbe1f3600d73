using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// Row 0 is a header and every later row maps to RecentLocations[position - 1]; an empty or
    /// missing list shows no rows at all, not even the header.
    /// </summary>
    public class RecentLocationsListAdapter: RecyclerView.Adapter, ITouchHelperAdapter
    {
        private readonly Action<BookingLocation> _callbackAction;

        public RecentLocationsListAdapter(Action<BookingLocation> callbackAction)
        {            
            _callbackAction = callbackAction;
        }
        
        public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is RecentLocationViewHolder recentLocationViewHolder))
            {
                return;
            }

            if (position == 0)
            {
                recentLocationViewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.recent_locations);
            }
            else
            {
                // A null BookingHistory gives a null address, and the row then shows empty text.
                var address = GlobalBookerModel.Instance.BookingHistory?.RecentLocations[position - 1]?.Address;
                // When either line is blank the two are joined into line 1 and line 2 is hidden,
                // so one filled line never sits under an empty one.
                if (string.IsNullOrWhiteSpace(address?.AddressLine1) || string.IsNullOrWhiteSpace(address?.AddressLine2))
                {
                    recentLocationViewHolder.LblAddressLine1.Text = address?.AddressLine1 + address?.AddressLine2;
                    recentLocationViewHolder.LblAddressLine2.Visibility = ViewStates.Gone;
                }
                else
                {
                    // Visibility is set back explicitly because recycled holders may come from a
                    // row that hid line 2.
                    recentLocationViewHolder.LblAddressLine2.Visibility = ViewStates.Visible;
                    recentLocationViewHolder.LblAddressLine1.Text = address?.AddressLine1;
                    recentLocationViewHolder.LblAddressLine2.Text = address?.AddressLine2;
                }
            }            
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            // Only view type 0 gets the header layout; every other position gets an address row.
            var itemView = LayoutInflater.From(parent.Context).Inflate((viewType == 0)? Resource.Layout.HeaderItemLayout: Resource.Layout.AddressItemLayout, parent, false);
            var viewHolder = new RecentLocationViewHolder (itemView, viewType, OnClick);
            return viewHolder;
        }

        public override int ItemCount
        {
            get
            {
                if(GlobalBookerModel.Instance.BookingHistory?.RecentLocations?.Count > 0)
                {
                    // Plus one for the header row at position 0.
                    return GlobalBookerModel.Instance.BookingHistory.RecentLocations.Count + 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Each position is its own view type, so holders are never shared between positions, and
        /// the holder type always matches the layout chosen for that position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
          return position;
        }

        /// <summary>
        /// Position is shifted by one to skip the header; only address rows register a click, so
        /// position is at least 1 here.
        /// </summary>
        private void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            var item = GlobalBookerModel.Instance.BookingHistory?.RecentLocations[position-1];
            _callbackAction?.Invoke(item);
        }
        #region ITouchHelperAdapter implementation
        /// <summary>
        /// Swipe actions only redraw the row; no location is removed from the list.
        /// </summary>
        public void OnItemDismiss (int position)
        {
            NotifyItemChanged (position);
        }

        public void OnItemUndo (int position)
        {
            NotifyItemChanged (position);
        }

        public void UndoItems ()
        {
            NotifyDataSetChanged ();
        }
        #endregion
    }
}
