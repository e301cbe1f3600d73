using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;
using System.Linq;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// With headers, rows run: added header, added contacts, new header, new contacts, then manual
    /// contacts with no header. Without headers, only added contacts are shown from position 0.
    /// </summary>
    public class ParentTrackerListAdapter : RecyclerView.Adapter, Interfaces.ITouchHelperAdapter
    {
        private readonly List<TrackMyTaxiData> _addTrackerContacts;
        private readonly List<TrackMyTaxiData> _newTrackerContacts;
        private readonly List<TrackMyTaxiData> _manualTrackerContacts;
        private readonly bool _showHeaders;
        /// <summary>
        /// -1 marks a section that is absent; comparisons below rely on positions never being
        /// negative.
        /// </summary>
        private int _addedTrackerContactsHeaderIndex = -1;
        private int _addedTrackerContactsCount = 0;
        private int _newTrackerContactsHeaderIndex = -1;
        private int _newTrackerContactsCount = 0;
        private int _manualTrackerContactsCount = 0;
        private int _manualTrackerContactsIndex = -1;
        private readonly bool _canRemoveTrackerContact;

        public ParentTrackerListAdapter(List<TrackMyTaxiData> addTrackerContacts, List<TrackMyTaxiData> newTrackerContacts, List<TrackMyTaxiData> manualTrackerContact, bool showHeaders, bool canRemoveTracker)
        {
            _addTrackerContacts = addTrackerContacts;
            _newTrackerContacts = newTrackerContacts;
            _manualTrackerContacts = manualTrackerContact;
            _showHeaders = showHeaders;
            _canRemoveTrackerContact = canRemoveTracker;
            // Indexes are computed once here; after the lists change, UpdateAllIndex must be
            // called before notifying, or positions map to the wrong lists.
            UpdateAllIndex();
        }

        /// <summary>
        /// Only added contacts, positions 1 to their count, are removable, and only when headers
        /// are on, since the added header index stays -1 otherwise.
        /// </summary>
        public bool CanDelete(int position)
        {
            return _canRemoveTrackerContact && _addedTrackerContactsHeaderIndex >= 0 && position > 0 && position <= _addedTrackerContactsCount;
        }

        public void UpdateAllIndex()
        {
            if (_showHeaders)
            {
                if (_addTrackerContacts?.Count > 0)
                {
                    _addedTrackerContactsHeaderIndex = 0;
                    _addedTrackerContactsCount = _addTrackerContacts?.Count > 0 ? _addTrackerContacts.Count : 0;
                }
                else
                {
                    _addedTrackerContactsHeaderIndex = -1;
                    _addedTrackerContactsCount = 0;
                }

                // The new-contacts header always exists with headers on: at 0 with no added
                // contacts, else after them. Example: 2 added gives header 0, rows 1 and 2, new
                // header 3.
                _newTrackerContactsHeaderIndex = _addTrackerContacts?.Count > 0 ? _addedTrackerContactsCount + 1 : 0;
                _newTrackerContactsCount = _newTrackerContacts?.Count > 0 ? _newTrackerContacts.Count : 0;
                _manualTrackerContactsCount = _manualTrackerContacts?.Count > 0 ? _manualTrackerContacts.Count : 0;
                // Example: new header 3 and 2 new contacts put the first manual row at 6.
                _manualTrackerContactsIndex = _manualTrackerContactsCount > 0 ? _newTrackerContactsHeaderIndex + _newTrackerContactsCount + 1 : -1;
            }
            else
            {
                // Without headers both header indexes stay -1 and no manual rows are counted.
                _addedTrackerContactsCount = _addTrackerContacts?.Count > 0 ? _addTrackerContacts.Count : 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (!(holder is ParentTrackerViewHolder parentTrackerViewHolder))
                {
                    return;
                }

                if (position == _addedTrackerContactsHeaderIndex)
                {
                    parentTrackerViewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.added_mobile_numbers);
                }
                else if (position == _newTrackerContactsHeaderIndex)
                {
                    parentTrackerViewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.new_mobile_numbers);
                }
                else if (_manualTrackerContactsIndex > 0 && position >= _manualTrackerContactsIndex)
                {
                    var manualTrackerContact = _manualTrackerContacts[position - _manualTrackerContactsIndex];
                    parentTrackerViewHolder.LblManualContact.Text = manualTrackerContact?.Mobile;
                    parentTrackerViewHolder.LblManualContact.Invalidate();
                }
                else if (!parentTrackerViewHolder.IsHeader)
                {
                    if (_showHeaders)
                    {
                        if (_addedTrackerContactsHeaderIndex >= 0 && position > _addedTrackerContactsHeaderIndex && position <= _addedTrackerContactsHeaderIndex + _addedTrackerContactsCount)
                        {
                            var addedTrackerContact = _addTrackerContacts[position - 1];
                            UpdateUI(addedTrackerContact, parentTrackerViewHolder);
                        }
                        else if (_newTrackerContactsHeaderIndex >= 0)
                        {
                            var newTrackerContact = _newTrackerContacts[position - (_newTrackerContactsHeaderIndex + 1)];
                            UpdateUI(newTrackerContact, parentTrackerViewHolder);
                        }
                    }
                    else
                    {
                        var newTrackerContact = _addTrackerContacts[position];
                        UpdateUI(newTrackerContact, parentTrackerViewHolder);
                    }
                }
            }
            catch (Exception e)
            {
                // Index errors from stale counts are only logged, leaving the row unbound.
                Console.WriteLine(e);
            }
        }

        private void UpdateUI(TrackMyTaxiData trackerContact, ParentTrackerViewHolder viewHolder)
        {
            if (trackerContact == null)
            {
                return;
            }

            // Shows the user name, else the mobile number, else a status-unknown string.
            viewHolder.LblContact.Text = !string.IsNullOrEmpty(trackerContact.UserName)? trackerContact.UserName?.Clone() as string: string.IsNullOrWhiteSpace(trackerContact?.Mobile) ? Application.Context.Resources.GetString(Resource.String.status_unknown) : trackerContact.Mobile;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;
            // View type is the position, so the layout choice mirrors the position tests in
            // OnBindViewHolder.
            if (viewType == _addedTrackerContactsHeaderIndex || viewType == _newTrackerContactsHeaderIndex)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
            }
            else if (_manualTrackerContactsIndex > 0 && viewType >= _manualTrackerContactsIndex)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ManualTrackerContactItemLayout, parent, false);
            }
            else
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ParentTrackerItemLayout, parent, false);
            }

            // The callback receives the row's view type, which is its creation position, and
            // writes the typed number into the matching manual contact.
            var viewHolder = new ParentTrackerViewHolder(itemView, viewType, _addedTrackerContactsHeaderIndex, _newTrackerContactsHeaderIndex, _manualTrackerContactsIndex, (manualTrackerContactIndex, mobile) =>
            {
                _manualTrackerContacts.ElementAt(manualTrackerContactIndex - _manualTrackerContactsIndex).Mobile = mobile?.Clone() as string;
            });
            return viewHolder;
        }

        public override int ItemCount
        {
            get
            {
                if (_showHeaders)
                {
                    // The manual section adds no header row.
                    return _addedTrackerContactsCount + _newTrackerContactsCount + _manualTrackerContactsCount + (_addedTrackerContactsHeaderIndex >= 0 ? 1 : 0) + (_newTrackerContactsHeaderIndex >= 0 ? 1 : 0);
                }

                return _addedTrackerContactsCount;
            }

        }

        public override int GetItemViewType(int position)
        {
            return position;
        }

        #region ITouchHelperAdapter implementation

        public void OnItemDismiss(int position)
        {
            // Only notifies removal; the backing lists and cached counts stay unchanged.
            NotifyItemRemoved(position);
        }

        public void OnItemUndo(int position)
        {
            NotifyDataSetChanged();
        }

        public void UndoItems()
        {
            NotifyDataSetChanged();
        }

        #endregion

        /// <summary>
        /// Same position mapping as OnBindViewHolder; returns header text for header rows and null
        /// when no section matches.
        /// </summary>
        public object GetItem(int position)
        {
            if (position == _addedTrackerContactsHeaderIndex)
            {
                return Application.Context.Resources.GetString(Resource.String.added_mobile_numbers);
            }

            if (position == _newTrackerContactsHeaderIndex)
            {
                return Application.Context.Resources.GetString(Resource.String.new_mobile_numbers);
            }

            if (_manualTrackerContactsIndex > 0 && position >= _manualTrackerContactsIndex)
            {
                return _manualTrackerContacts[position - _manualTrackerContactsIndex];
            }

            if (_showHeaders)
            {
                if (_addedTrackerContactsHeaderIndex >= 0 && position > _addedTrackerContactsHeaderIndex && position <= _addedTrackerContactsHeaderIndex + _addedTrackerContactsCount)
                {
                    return _addTrackerContacts[position - 1];
                }

                if (_newTrackerContactsHeaderIndex >= 0)
                {
                    return _newTrackerContacts[position - (_newTrackerContactsHeaderIndex + 1)];
                }
            }
            else
            {
                return _addTrackerContacts[position];
            }

            return null;
        }
    }

    /// <summary>
    /// IsHeader is set in every branch so binding can skip contact filling for header rows.
    /// </summary>
    public class ParentTrackerViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblContact { get; }
        public EditText LblManualContact { get; }
        public TextView LblHeader { get; }
        public bool IsHeader { get; set; }
        public LinearLayout HeaderView { get; set; }

        public ParentTrackerViewHolder(View itemView, int viewType, int addedTrackersHeaderIndex, int newTrackersContactHeaderIndex, int manualTrackerContactsIndex, Action<int, string> listener) : base(itemView)
        {
            if (viewType == addedTrackersHeaderIndex || viewType == newTrackersContactHeaderIndex)
            {
                HeaderView = itemView.FindViewById<LinearLayout>(Resource.Id.llHeader);
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
                IsHeader = true;
            }
            else if (manualTrackerContactsIndex > 0 && viewType >= manualTrackerContactsIndex)
            {
                IsHeader = false;
                LblManualContact = itemView.FindViewById<EditText>(Resource.Id.txtManualTrackingContact);
                LblManualContact.TextChanged += (sender, args) =>
                {
                    // viewType is fixed at creation, so the number is stored against that position
                    // even if the holder is later bound elsewhere.
                    listener?.Invoke(viewType, args.Text?.ToString());
                };
            }
            else
            {
                IsHeader = false;
                LblContact = itemView.FindViewById<TextView>(Resource.Id.txtContact);
            }
        }
    }
}
