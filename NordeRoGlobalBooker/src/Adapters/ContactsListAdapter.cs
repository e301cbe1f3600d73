/*
 * Shows a list of contacts in a RecyclerView with a checkbox on each row, lets a text filter
 * narrow the rows by name, and records taps in each contact's IsSelected flag. The adapter keeps
 * the full list and a filtered list, and a flag chooses which one ItemCount, binding and clicks
 * read, so all three use the same positions. Each row's holder sends its tap, with its current
 * position and checkbox, back to the adapter's OnClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using NordeRo.GlobalBooker.Models;
using TextView = Android.Widget.TextView;
using View = Android.Views.View;

namespace NordeRo.GlobalBooker.Adapters
{
    public class ContactsListAdapter : RecyclerView.Adapter
    {
        private readonly List<Contact> _contacts;
        private List<Contact> _filteredContacts;
        private bool _showFilteredContacts;

        public ContactsListAdapter(List<Contact> contacts)
        {
            _contacts = contacts;
            _filteredContacts = contacts;
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on Name, so the filter "an" keeps "Anna"
        /// and "Dan", and contacts with a null Name are dropped. A null or whitespace filter goes
        /// back to the full list. Only the lists change here, and rows show the result when they
        /// are next bound.
        /// </summary>
        public void SetFilterText(string filterText)
        {
            if (!string.IsNullOrWhiteSpace(filterText))
            {
                _showFilteredContacts = true;
                _filteredContacts = _contacts?.FindAll(contact => contact?.Name?.ToUpper().Contains(filterText.ToUpper()) == true);
            }
            else
            {
                _showFilteredContacts = false;
                _filteredContacts = _contacts;

            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var contactsViewHolder = holder as ContactsViewHolder;

            if(contactsViewHolder == null)
            {
                return;
            }

            var item = !_showFilteredContacts ? _contacts?.ElementAt(position) : _filteredContacts.ElementAt(position);

            if(item == null)
            {
                return;
            }

            contactsViewHolder.LblTitle.Text = item.Name;
            contactsViewHolder.LblSubTitle.Text = item.PhoneNumber;
            contactsViewHolder.ChkRemark.Checked = item.IsSelected;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ContactDetailsItemLayout, parent, false);
            // GetItemViewType returns the position, so viewType here is the row's position and
            // each row gets its own holder built with its contact.
            var item = !_showFilteredContacts ? _contacts?.ElementAt(viewType) : _filteredContacts?.ElementAt(viewType);

            var contactsViewHolder = new ContactsViewHolder(itemView, item, OnClick);

            return contactsViewHolder;
        }

        public override int ItemCount => !_showFilteredContacts ? _contacts?.Count ?? 0 : _filteredContacts?.Count ?? 0;

        /// <summary>
        /// Each position is its own view type, so a holder is only reused for the same position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// Flips the tapped checkbox and copies the new state into the contact at that position of
        /// the list currently shown.
        /// </summary>
        private void OnClick(int position, Android.Widget.CheckBox checkBox)
        {
            if (position == RecyclerView.NoPosition) return;
            
            var item = !_showFilteredContacts ? _contacts?.ElementAt(position) : _filteredContacts?.ElementAt(position);
            checkBox.Checked = !checkBox.Checked;
            item.IsSelected = checkBox.Checked;
        }
    }

    public class ContactsViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblTitle { get; }
        public TextView LblSubTitle { get; }
        public Android.Widget.CheckBox ChkRemark { get; }

        public ContactsViewHolder(View itemView, Contact item, Action<int, Android.Widget.CheckBox> listener) : base(itemView)
        {
            LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
            LblSubTitle = itemView.FindViewById<TextView>(Resource.Id.lblSubTitle);
            ChkRemark = itemView.FindViewById<Android.Widget.CheckBox>(Resource.Id.chkRemark);

            // Only ticks the box when the contact is selected; OnBindViewHolder later sets it
            // either way from IsSelected.
            if (item.IsSelected)
            {
                ChkRemark.Checked = true;
            }

            itemView.Click += (s, e) => listener(AdapterPosition, ChkRemark);
        }
    }
}
