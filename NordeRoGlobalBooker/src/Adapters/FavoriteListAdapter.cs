/*
 * Shows a fixed two-row list for one FavoriteLocation. Row 0 is labelled with the name string and
 * shows the location's name. Row 1 is labelled with the address string and shows its address
 * lines. The location and a click callback come in through the constructor and are only read
 * afterwards. Each view holder wires its item click to the adapter's OnClick, which forwards the
 * row index to the callback. The ITouchHelperAdapter methods leave the favourite unchanged and
 * only ask the RecyclerView to rebind one row or all rows.
 */
using System;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Interfaces;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace NordeRo.GlobalBooker.Adapters
{
    public class FavoriteListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {

        private readonly Action<int> _callbackAction;
        private readonly FavoriteLocation _favourite;

        public FavoriteListAdapter(FavoriteLocation favourite, Action<int> callbackAction)
        {
            _callbackAction = callbackAction;
            _favourite = favourite;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            // Any holder that is not a FavoriteViewHolder is left as it is.
            if (!(holder is FavoriteViewHolder viewHolder))
            {
                return;
            }

            if (position == 0)
            {
                viewHolder.LblTitle.Text = Android.App.Application.Context.GetString(Resource.String.name);
                viewHolder.LblValue.Text = _favourite?.Name;
            }
            else
            {
                viewHolder.LblTitle.Text = Android.App.Application.Context.GetString(Resource.String.address);
                // If either line is blank, the two are joined and trimmed: null and " A " gives
                // "A", and two nulls join to an empty string. When both are present, each is
                // trimmed and they go on separate lines, so "A " and " B" becomes "A\nB".
                if (string.IsNullOrWhiteSpace(_favourite?.Address?.AddressLine1) || string.IsNullOrWhiteSpace(_favourite?.Address?.AddressLine2))
                {
                    viewHolder.LblValue.Text = (_favourite?.Address?.AddressLine1 + _favourite?.Address?.AddressLine2).Trim();
                }
                else
                {
                    viewHolder.LblValue.Text = $"{_favourite?.Address?.AddressLine1?.Trim()}\n{_favourite?.Address?.AddressLine2?.Trim()}";
                }


            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.NewEditFavoriteItem, parent, false);
            FavoriteViewHolder viewHolder = new FavoriteViewHolder(itemView, OnClick);
            return viewHolder;
        }

        /// <summary>
        /// The count stays at 2 even when the favourite is null; the null-conditional reads then
        /// give the value labels no text.
        /// </summary>
        public override int ItemCount => 2;

        /// <summary>
        /// Each position is its own view type, so a holder is only ever rebound to the row it was
        /// created for.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        #region Event handlers

        /// <summary>
        /// Drops clicks that arrive with RecyclerView.NoPosition, which AdapterPosition reports
        /// while the row has no current adapter position.
        /// </summary>
        void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            _callbackAction?.Invoke(position);
        }

        #endregion

        /// <summary>
        /// Both touch-helper callbacks only rebind the row; the favourite itself is not modified.
        /// </summary>
        public void OnItemDismiss(int position)
        {
            NotifyItemChanged(position);
        }

        public void OnItemUndo(int position)
        {
            NotifyItemChanged(position);
        }

        public void UndoItems()
        {
            NotifyDataSetChanged();
        }
    }

    public class FavoriteViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblTitle { get; }
        public TextView LblValue { get; }

        public FavoriteViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            LblTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
            LblValue = itemView.FindViewById<TextView>(Resource.Id.txtValue);

            // AdapterPosition is read when the click happens, not when the holder is built, so it
            // follows the row the holder currently shows.
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
