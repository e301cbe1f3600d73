/*
 * Drives a RecyclerView of remark choices built from one list, where a first entry with a blank
 * Identifier is treated as a free-form remark. When that entry exists the rows are a free-form
 * header, an editable free-form row, a standard header and then the other entries; otherwise they
 * are a standard header and then every entry. Each row's position is its view type, and the
 * constructor fixes the index fields that OnCreateViewHolder, OnBindViewHolder, OnClick and
 * GetItem all compare positions against. RemarksViewHolder finds header, free-form or standard
 * views depending on the item passed to it, and only standard rows report taps back to OnClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class RemarksListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        #region fields
        private readonly List<NameIdentifierPair> _remarks;
        public NameIdentifierPair SelectedRemark;
        public RemarksViewHolder FreeFomRemarksViewHolder;
        /// <summary>
        /// Free-form indices are -1 when there is no free-form entry, a value no position can
        /// match.
        /// </summary>
        private int _freeformRemarkHeaderIndex;
        private int _freeformRemarkIndex;
        private int _standardRemarksHeaderIndex;
        private int _standardRemarksStartIndex;
        /// <summary>
        /// Kept so the next bind of the free-form row can unsubscribe it before subscribing its
        /// replacement.
        /// </summary>
        private EventHandler<TextChangedEventArgs> _freeFormTextChanged;
        #endregion

        #region events
        public event EventHandler<NameIdentifierPair> CurrentRemarkChanged;
        #endregion
        /// <summary>
        /// With a free-form first entry the indices are 0, 1, 2 and 3 for the two headers, the
        /// free-form row and the first standard remark; without one they become -1, -1, 0 and 1.
        /// </summary>
        public RemarksListAdapter(List<NameIdentifierPair> remarks, NameIdentifierPair selectedPromocode)
        {
            _remarks = remarks;
            SelectedRemark = selectedPromocode;
            // An empty or null list, or a first entry with a non-blank Identifier, means there is
            // no free-form row.
            if (remarks?.FirstOrDefault() != null && string.IsNullOrWhiteSpace(remarks.FirstOrDefault().Identifier))
            {
                _freeformRemarkHeaderIndex = 0;
                _freeformRemarkIndex = 1;
            }
            else
            {
                _freeformRemarkHeaderIndex = -1;
                _freeformRemarkIndex = -1;
            }
            _standardRemarksHeaderIndex = _freeformRemarkIndex + 1;
            _standardRemarksStartIndex = _standardRemarksHeaderIndex + 1;
        }

        /// <summary>
        /// Positions are checked in slot order; any position past the standard header is a standard
        /// remark.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is RemarksViewHolder remarksViewHolder))
            {
                return;
            }

            if (position == _freeformRemarkHeaderIndex)
            {
                remarksViewHolder.LblHeader.Text = Android.App.Application.Context.Resources.GetString(Resource.String.free_form_notes_header_title);
                return;
            }

            if (position == _freeformRemarkIndex)
            {
                FreeFomRemarksViewHolder = remarksViewHolder;
                // Removing the previous handler first leaves one subscription on the EditText even
                // when the same holder is bound again.
                remarksViewHolder.LblFreeFormRemark.TextChanged -= _freeFormTextChanged;
                if (!string.IsNullOrWhiteSpace(_remarks?.FirstOrDefault()?.Name))
                {
                    remarksViewHolder.LblFreeFormRemark.Text = _remarks?.FirstOrDefault()?.Name;
                    remarksViewHolder.ChkRemark.Checked = true;
                }
                else
                {
                    remarksViewHolder.LblFreeFormRemark.Text = string.Empty;
                    remarksViewHolder.ChkRemark.Checked = false;
                }
                _freeFormTextChanged = (sender, args) =>
                {
                    // Only non-blank text selects the free-form entry and stores the text as its
                    // Name; clearing the field leaves the selection as it was.
                    if (!string.IsNullOrWhiteSpace(args?.Text?.ToString()))
                    {
                        SelectedRemark = _remarks.FirstOrDefault();
                        SelectedRemark.Name = args.Text.ToString();
                    }
                };
                remarksViewHolder.LblFreeFormRemark.TextChanged += _freeFormTextChanged;

                remarksViewHolder.ChkRemark.Visibility = remarksViewHolder.ChkRemark.Checked
                    ? ViewStates.Visible
                    : ViewStates.Gone;

                return;
            }

            if (position == _standardRemarksHeaderIndex)
            {
                remarksViewHolder.LblHeader.Text = Android.App.Application.Context.Resources.GetString(Resource.String.standard_notes_header_title);
                return;
            }

            // The offset is the number of rows before a remark that aren't list entries: with a
            // free-form entry, position 3 maps to index 1; without one, position 1 maps to index
            // 0.
            if (position > _standardRemarksHeaderIndex)
            {
                var item = !string.IsNullOrWhiteSpace(_remarks?.FirstOrDefault()?.Identifier)
                    ? _remarks?.ElementAt(position-1)
                    : _remarks?.ElementAt(position - 2);
                remarksViewHolder.LblRemark.Text = item?.Name;
                // Checked when the identifiers match ordinally, so only the selected standard
                // remark shows its checkbox.
                remarksViewHolder.ChkRemark.Checked = string.Compare(item?.Identifier, SelectedRemark?.Identifier, StringComparison.Ordinal) == 0;
                remarksViewHolder.ChkRemark.Visibility = remarksViewHolder.ChkRemark.Checked
                    ? ViewStates.Visible
                    : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Headers get a null item so their holder only finds the header label; the free-form row
        /// gets the first entry, whose blank Identifier makes the holder find the EditText and
        /// checkbox.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == _freeformRemarkHeaderIndex)
            {
                var header = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
                return new RemarksViewHolder(header, null, null);
            }

            if (viewType == _freeformRemarkIndex)
            {
                var freeFormRemark = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FreeFormRemarksItemLayout, parent, false);
                return new RemarksViewHolder(freeFormRemark, _remarks?.FirstOrDefault(), OnClick);
            }

            if (viewType == _standardRemarksHeaderIndex)
            {
                var header = LayoutInflater
                    .From(parent.Context)
                    .Inflate(Resource.Layout.HeaderItemLayout, parent, false);
                return new RemarksViewHolder(header, null, null);
            }

            var remark = LayoutInflater
                .From(parent.Context)
                .Inflate(Resource.Layout.RemarksItemLayout, parent, false);

            // Standard rows get their own entry at creation, which the holder uses to wire up
            // taps.
            var item = !string.IsNullOrWhiteSpace(_remarks?.FirstOrDefault()?.Identifier) 
                ? _remarks?.ElementAt(viewType-1) 
                : _remarks?.ElementAt(viewType - 2);

            return new RemarksViewHolder(remark, item, OnClick);
        }

        /// <summary>
        /// With a free-form entry and 4 list items this gives 6 rows (two headers plus 4 entries);
        /// without one, 4 items give 5. A null list makes the cast of the null count throw.
        /// </summary>
        public override int ItemCount => (int)_remarks?.Count + (_freeformRemarkHeaderIndex == -1 ? 0 : 1) + 1;
        public override int GetItemViewType(int position) => position;

        /// <summary>
        /// Free-form taps select the first entry and rebind every row without raising
        /// CurrentRemarkChanged.
        /// </summary>
        private void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            if (position == _freeformRemarkIndex)
            {
                SelectedRemark = _remarks.ElementAt(0);
                NotifyDataSetChanged();
            }
            else if (position > _standardRemarksHeaderIndex)
            {
                var item = string.IsNullOrWhiteSpace(_remarks.ElementAt(0).Identifier)
                    ? _remarks.ElementAt(position - 2)
                    : _remarks.ElementAt(position - 1);

                // The entry with Identifier MTICLEARREMARK stands for no remark, so choosing it
                // clears the selection.
                SelectedRemark = string.CompareOrdinal(item.Identifier, "MTICLEARREMARK") == 0
                    ? null 
                    : item;

                // This branch raises the event with the adapter as sender but does not rebind, so
                // checkbox states refresh on the next bind.
                CurrentRemarkChanged?.Invoke(this, SelectedRemark);
            }
        }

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

        /// <summary>
        /// Same slot mapping as binding; an empty list throws on ElementAt(0) for any position that
        /// reaches it.
        /// </summary>
        public object GetItem(int position)
        {
            if (position == _freeformRemarkHeaderIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.free_form_notes_header_title);
            }
            if (position == _freeformRemarkIndex)
            {
                return _remarks.ElementAt(0);
            }
            if (position == _standardRemarksHeaderIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.standard_notes_header_title);
            }

            return !string.IsNullOrWhiteSpace(_remarks.ElementAt(0).Identifier)
                ? _remarks.ElementAt(position-1)
                : _remarks.ElementAt(position-2);
        }
    }

    /// <summary>
    /// Holds the views of one row; which properties are filled depends on the item given to the
    /// constructor, and the rest stay null.
    /// </summary>
    public class RemarksViewHolder : RecyclerView.ViewHolder
    {
        public EditText LblFreeFormRemark { get; }
        public CheckBox ChkRemark { get; }
        public TextView LblHeader { get; }
        public TextView LblRemark { get; }

        public RemarksViewHolder(View itemView, NameIdentifierPair item, Action<int> listener)
            : base(itemView)
        {
            // A null item marks a header row: only the header label is looked up and no tap
            // handler is attached.
            if (item == null)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
                return;
            }

            // A blank Identifier marks the free-form row, which gets its EditText and checkbox but
            // no click handler, so the listener goes unused here.
            if (string.IsNullOrWhiteSpace(item.Identifier))
            {
                LblFreeFormRemark = itemView.FindViewById<EditText>(Resource.Id.txtFreeFormRemarks);
                ChkRemark = itemView.FindViewById<CheckBox>(Resource.Id.chkRemark);
                return;
            }

            LblRemark = itemView.FindViewById<TextView>(Resource.Id.lblRemark);
            ChkRemark = itemView.FindViewById<CheckBox>(Resource.Id.chkRemark);
            // AdapterPosition is read at tap time, so the callback receives the row's current
            // position even after the holder is recycled to another row.
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
