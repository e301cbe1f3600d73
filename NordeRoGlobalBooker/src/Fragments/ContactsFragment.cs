/*
 * Shows a searchable, multi-select contact list and hands the chosen contacts back through a
 * callback. The constructor keeps the caller's list, and the adapter is built over that same list.
 * Typing in the search box passes the text to the adapter's filter and redraws the rows. Done
 * walks the full list, clones each contact marked selected, and invokes the callback with the
 * clones and this fragment, which leaves closing the screen to the caller. The up button and back
 * press remove the fragment directly and never invoke the callback.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Interfaces;
using Android.Text;

namespace NordeRo.GlobalBooker.Fragments
{
    public class ContactsFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        RelativeLayout _rootLayout;

        /// <summary>
        /// The IsSelected flags on these items are what Done reads; the adapter receives this same
        /// list instance.
        /// </summary>
        readonly List<Contact> _contacts;
        readonly List<Contact> _filteredContacts;

        /// <summary>
        /// Receives the cloned selection plus this fragment, so the caller decides whether and how
        /// to close the screen.
        /// </summary>
        readonly Action<List<Contact>, ContactsFragment> _callbackAction;

        RecyclerView _rvContacts;
        ContactsListAdapter _contactsListAdapter;

        public ContactsFragment(List<Contact> contacts, Action<List<Contact>, ContactsFragment> callbackAction)

        {
            // A null list becomes an empty one, so the adapter and the Done loop see zero items
            // instead of throwing.
            _contacts = contacts ?? new List<Contact>();
            _filteredContacts = contacts;

            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ContactsFragment, null);

            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            // Up navigation takes the same path as a back press: the fragment is removed and the
            // callback never sees the selection.
            toolbar.NavigationClick += (sender, args) => { OnBackButtonClick(); };

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (sender, args) =>
            {
                List<Contact> selectedContacts = new List<Contact>();

                // Walks the full list held here, whatever search text the adapter currently has.
                foreach (Contact contact in _contacts)
                {
                    if (contact?.IsSelected == true)
                    {
                        // The caller gets copies, so edits to them do not reach the rows shown
                        // here. Example: with contacts A, B and C where B and C are selected, the
                        // callback gets clones of B and C in that order. With nothing selected it
                        // gets an empty list, not null.
                        selectedContacts.Add(contact?.Clone() as Contact);
                    }
                }

                _callbackAction?.Invoke(selectedContacts, this);
            };

            var txtSearchContacts = view.FindViewById<AutoCompleteTextView>(Resource.Id.txtSearchContacts);
            txtSearchContacts.TextChanged += (sender, args) =>
            {
                // Every text change sets the filter and rebinds the whole list.
                _contactsListAdapter.SetFilterText(txtSearchContacts.Text);
                BindContacts();
            };

            _rvContacts = view.FindViewById<RecyclerView>(Resource.Id.rvContacts);

            _contactsListAdapter = new ContactsListAdapter(_contacts);
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            _rvContacts.SetLayoutManager(layoutManager);
            _rvContacts.SetAdapter(_contactsListAdapter);
            _rvContacts.SetItemAnimator(new DefaultItemAnimator());

            var dividerItemDecoration = new DividerItemDecoration(_rvContacts.Context, layoutManager.Orientation);
            _rvContacts.AddItemDecoration(dividerItemDecoration);

            BindContacts();

            return view;
        }

        public void BindContacts()
        {
            // NotifyDataSetChanged rebinds every row instead of animating individual item changes.
            _contactsListAdapter.NotifyDataSetChanged();
        }

        public void OnBackButtonClick()
        {
            Managers.FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }
    }
}
