/*
 * Lists cost centres in a RecyclerView for single selection, with an optional free-form entry that
 * the user types above the standard ones. When the first list entry has a blank Identifier it is
 * treated as the free-form entry, and the rows are a header, the editable free-form row, a
 * standard header, then the remaining entries; otherwise there is just the standard header
 * followed by every entry. The index fields set in the constructor drive that layout in ItemCount,
 * view creation, binding, clicks and GetItem, which all map a row position back to a list index
 * the same way. The chosen entry is kept in SelectedCostCentre, and picking a standard row raises
 * CurrentCostCentreChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using NordeRo.GlobalBooker.Models;
using Button = Android.Widget.Button;
using CheckBox = Android.Widget.CheckBox;
using EditText = Android.Widget.EditText;
using TextView = Android.Widget.TextView;
using View = Android.Views.View;

namespace NordeRo.GlobalBooker.Adapters
{
    public class CostCentresListAdapter : RecyclerView.Adapter, Interfaces.ITouchHelperAdapter
    {
        private readonly List<NameIdentifierPair> _costCentres;
        public NameIdentifierPair SelectedCostCentre;
        public CostCentresViewHolder FreeFomCostCentreViewHolder;
        /// <summary>
        /// Row positions of the two headers and the free-form row; they are -1 when there is no
        /// free-form entry, which no position matches.
        /// </summary>
        private readonly int _freeformCostCentreHeaderIndex;
        private readonly int _freeformCostCentreIndex;
        private readonly int _standardCostCentresHeaderIndex;
        /// <summary>
        /// Kept so that the next bind of the free-form row can unhook the handler it attached
        /// before.
        /// </summary>
        private EventHandler<TextChangedEventArgs> _freeFormTextChanged;
        public CostCentresListAdapter(List<NameIdentifierPair> costCentres, NameIdentifierPair selectedCostCentre)
        {
            _costCentres = costCentres;
            SelectedCostCentre = selectedCostCentre;
            // The free-form layout is used only when the list is non-empty and its first entry's
            // Identifier is null or whitespace.
            if (costCentres?.FirstOrDefault() != null && string.IsNullOrWhiteSpace(costCentres.First().Identifier))
            {
                _freeformCostCentreHeaderIndex = 0;
                _freeformCostCentreIndex = 1;
            }
            else
            {
                _freeformCostCentreHeaderIndex = -1;
                _freeformCostCentreIndex = -1;
            }
            // Gives 2 with a free-form entry and 0 without, so standard rows start at position 3
            // or at position 1.
            _standardCostCentresHeaderIndex = _freeformCostCentreIndex + 1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is CostCentresViewHolder costCentresViewHolder))
            {
                return;
            }

            if (position == _freeformCostCentreHeaderIndex)
            {
                costCentresViewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.free_form_cost_centre);
            }
            else if (position == _freeformCostCentreIndex)
            {
                FreeFomCostCentreViewHolder = costCentresViewHolder;
                costCentresViewHolder.LblFreeFormCostCentre.TextChanged -= _freeFormTextChanged;

                if (!string.IsNullOrWhiteSpace(_costCentres?.FirstOrDefault()?.Name))
                {
                    costCentresViewHolder.LblFreeFormCostCentre.Text = _costCentres?.FirstOrDefault()?.Name;
                    costCentresViewHolder.ChkCostCentre.Checked = true;

                }
                else
                {
                    costCentresViewHolder.LblFreeFormCostCentre.Text = string.Empty;
                    costCentresViewHolder.ChkCostCentre.Checked = false;
                }

                // The previous bind's handler is removed first, so setting the text does not
                // change the selection.
                _freeFormTextChanged = (sender, args) =>
                {
                    // Blank text leaves the selection as it was; any other text selects the first
                    // entry and overwrites its Name with what was typed.
                    if (!string.IsNullOrWhiteSpace(args?.Text?.ToString()))
                    {
                        SelectedCostCentre = _costCentres?.FirstOrDefault();
                        SelectedCostCentre.Name = args.Text.ToString();
                    }
                };
                costCentresViewHolder.LblFreeFormCostCentre.TextChanged += _freeFormTextChanged;

                // The checkbox is shown only for the selected row and is hidden otherwise.
                costCentresViewHolder.ChkCostCentre.Visibility = costCentresViewHolder.ChkCostCentre.Checked
                    ? ViewStates.Visible
                    : ViewStates.Gone;
            }
            else if (position == _standardCostCentresHeaderIndex)
            {
                costCentresViewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.standard_cost_centre);
            }
            else if (position > _standardCostCentresHeaderIndex)
            {
                // Maps the position to a list index. With a free-form entry, position 3 is index
                // 1, because the two headers and the free-form row come before the list's second
                // item; without one, position 1 is index 0.
                var item = !string.IsNullOrWhiteSpace(_costCentres?.FirstOrDefault()?.Identifier) ? _costCentres?.ElementAt(position - 1) : _costCentres?.ElementAt(position - 2);
                costCentresViewHolder.LblCostCentre.Text = item?.Name;
                // A row is ticked when its Identifier matches the selected entry's Identifier by
                // ordinal comparison.
                costCentresViewHolder.ChkCostCentre.Checked = string.CompareOrdinal(item?.Identifier, SelectedCostCentre?.Identifier) == 0;

                costCentresViewHolder.ChkCostCentre.Visibility = costCentresViewHolder.ChkCostCentre.Checked
                    ? ViewStates.Visible
                    : ViewStates.Gone;
            }
        }

        /// <summary>
        /// viewType equals the position (see GetItemViewType), so it is compared with the row
        /// indices to choose a layout.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;
            if (viewType == _freeformCostCentreHeaderIndex)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
                // A null item makes the holder look up only the header label.
                return new CostCentresViewHolder(itemView, null, null);
            }

            if (viewType == _freeformCostCentreIndex)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FreeFormCostCentreItemLayout, parent, false);
                // The first entry has a blank Identifier, so its holder gets the text box and
                // checkbox and no click handler.
                return new CostCentresViewHolder(itemView, _costCentres?.FirstOrDefault(), OnClick);
            }

            if(viewType == _standardCostCentresHeaderIndex)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
                return new CostCentresViewHolder(itemView, null, null);
            }

            itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CostCentreItemLayout, parent, false);
            var item = !string.IsNullOrWhiteSpace(_costCentres?.FirstOrDefault()?.Identifier) ? _costCentres?.ElementAt(viewType - 1) : _costCentres?.ElementAt(viewType - 2);
            return new CostCentresViewHolder(itemView, item, OnClick);
        }

        /// <summary>
        /// Counts every entry, plus the standard header, plus the free-form header when present;
        /// the free-form row reuses the first entry. For example, four entries with a free-form
        /// entry first give 4 + 1 + 1 = 6 rows.
        /// </summary>
        public override int ItemCount => (_costCentres?.Count ?? 0) + (_freeformCostCentreHeaderIndex == -1 ? 0 : 1) + 1;

        /// <summary>
        /// One view type per position lets OnCreateViewHolder pick the layout from the position
        /// alone.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// Selecting a standard row stores it and raises CurrentCostCentreChanged. Selecting the
        /// free-form row stores the first entry and rebinds every row so the checkboxes follow.
        /// </summary>
        private void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            if (position == _freeformCostCentreIndex)
            {
                SelectedCostCentre = _costCentres?.ElementAt(0);
                NotifyDataSetChanged();
            }else if (position > _standardCostCentresHeaderIndex)
            {
                var item = string.IsNullOrWhiteSpace(_costCentres?.ElementAt(0).Identifier) ? _costCentres?.ElementAt(position - 2) : _costCentres?.ElementAt(position - 1);
                SelectedCostCentre = item;
                CurrentCostCentreChanged?.Invoke(this, SelectedCostCentre);
            }
        }

        public event EventHandler<NameIdentifierPair> CurrentCostCentreChanged;

        /// <summary>
        /// The swipe callbacks only rebind the row; the list itself is not changed here.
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

        /// <summary>
        /// Returns a header string for the two header rows and a NameIdentifierPair otherwise, so
        /// callers must check the type before casting.
        /// </summary>
        public object GetItem(int position)
        {
            if (position == _freeformCostCentreHeaderIndex)
            {
                return Application.Context.Resources.GetString(Resource.String.free_form_notes_header_title);
            }

            if (position == _freeformCostCentreIndex)
            {
                return _costCentres?.ElementAt(0);
            }

            if (position == _standardCostCentresHeaderIndex)
            {
                return Application.Context.Resources.GetString(Resource.String.standard_notes_header_title);
            }

            return !string.IsNullOrWhiteSpace(_costCentres?.ElementAt(0)?.Identifier) ? _costCentres?.ElementAt(position - 1) : _costCentres?.ElementAt(position - 2);
        }
    }

    public class CostCentresViewHolder : RecyclerView.ViewHolder
    {
        public EditText LblFreeFormCostCentre { get; }
        public CheckBox ChkCostCentre { get; }

        public TextView LblHeader { get; }
        public TextView LblCostCentre { get; }

        /// <summary>
        /// Which views are looked up depends on item: only the header label when it is null, the
        /// text box and checkbox for a blank Identifier, and otherwise the label and checkbox plus
        /// click forwarding. Properties that are not looked up stay null.
        /// </summary>
        public CostCentresViewHolder(View itemView, NameIdentifierPair item, Action<int> listener) : base(itemView)
        {
            if(item == null)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
                return;
            }

            if (string.IsNullOrWhiteSpace(item?.Identifier))
            {
                LblFreeFormCostCentre = itemView.FindViewById<EditText>(Resource.Id.txtFreeFormCostCentre);
                ChkCostCentre = itemView.FindViewById<CheckBox>(Resource.Id.chkCostCentre);
            }
            else
            {
                LblCostCentre = itemView.FindViewById<TextView>(Resource.Id.lblCostCentre);
                ChkCostCentre = itemView.FindViewById<CheckBox>(Resource.Id.chkCostCentre);

                // Sends the row's position at the moment of the tap, or NoPosition if the row is
                // detached, which OnClick ignores.
                itemView.Click += (s, e) => listener(AdapterPosition);
            }

        }


    }
}
