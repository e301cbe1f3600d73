using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// The bookings list: the current, future and past bookings in that order, each group under
    /// its header and in the order of its list; an empty group has no header. A booking row shows
    /// its reference and time, status, pickup and destination, and a tap hands the booking to the
    /// callback. The three lists are read when UpdateData runs.
    /// </summary>
    public class BookingsListAdapter : RecyclerView.Adapter
    {
        private readonly List<Booking> _currentBookings;
        private readonly List<Booking> _futureBookings;
        private readonly List<Booking> _pastBookings;
        private readonly Action<Booking> _callbackAction;

        /// <summary>
        /// The rows: a header's text or a booking.
        /// </summary>
        private readonly List<object> _rows = new List<object>();

        public BookingsListAdapter(List<Booking> currentBookings, List<Booking> futureBookings, List<Booking> pastBookings, Action<Booking> callbackAction)
        {
            _currentBookings = currentBookings;
            _futureBookings = futureBookings;
            _pastBookings = pastBookings;
            _callbackAction = callbackAction;
            UpdateData(false);
        }

        /// <summary>
        /// Rebuilds the rows from the three lists; notifyChanged also redraws the list.
        /// </summary>
        public void UpdateData(bool notifyChanged)
        {
            _rows.Clear();
            AddGroup(Resource.String.current, _currentBookings);
            AddGroup(Resource.String.future, _futureBookings);
            AddGroup(Resource.String.past, _pastBookings);
            if (notifyChanged)
            {
                NotifyDataSetChanged();
            }
        }

        private void AddGroup(int headerId, List<Booking> bookings)
        {
            if (bookings?.Count > 0)
            {
                _rows.Add(Application.Context.Resources.GetString(headerId));
                _rows.AddRange(bookings);
            }
        }

        public override int ItemCount => _rows.Count;

        public override int GetItemViewType(int position)
        {
            return _rows[position] is string ? 0 : 1;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(viewType == 0 ? Resource.Layout.HeaderItemLayout : Resource.Layout.BookingsItemLayout, parent, false);
            return new BookingsViewHolder(itemView, viewType == 0, position => { if (position == RecyclerView.NoPosition) return; _callbackAction?.Invoke(_rows[position] as Booking); });
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is BookingsViewHolder viewHolder))
            {
                return;
            }

            if (_rows[position] is Booking booking)
            {
                viewHolder.TxtBookingTitle.Text = booking.HistoryTitle;
                viewHolder.TxtStatus.Text = booking.DisplayStatusText;
                viewHolder.LblAddressLine1.Text = booking.Pickup?.Address?.HistoryAddress;
                viewHolder.LblAddressLine2.Text = booking.Destination?.Address?.HistoryAddress;
            }
            else
            {
                viewHolder.LblHeader.Text = _rows[position] as string;
            }
        }
    }
}
