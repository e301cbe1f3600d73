/*
 * Lists a booking's split-fare invitations through one adapter, which shares three lists: sent
 * invitations, contacts picked from the phone, and blank rows for typed numbers. The add dialog
 * either opens ContactsFragment, whose picks are appended to the picked list, or appends a blank
 * row. Either way the adapter is refreshed in place. Done passes the distinct non-empty numbers to
 * the callback together with this fragment. Resending one invitation goes through the same
 * callback with a one-number list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// A booking's split-fare invitations: those sent, with their answer or amount paid, and, when
    /// new ones may be sent, numbers picked from the phone's contacts or typed. Done hands the new
    /// numbers to the callback; a rejected invitation can be sent again on its own.
    /// </summary>
    public class SplitPaymentsFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// The caller's list is used as is. Contact names are written into its items when the view
        /// is created.
        /// </summary>
        private readonly List<SplitPayment> _sentInvitations;
        /// <summary>
        /// Picked and typed rows are the same list instances the adapter holds, so they are only
        /// ever mutated, never reassigned.
        /// </summary>
        private readonly List<SplitPayment> _newInvitations = new List<SplitPayment>();
        private readonly List<SplitPayment> _manualInvitations = new List<SplitPayment>();
        private readonly bool _canAddNewRequests;
        private readonly bool _didPayForFare;
        private readonly string _currencySymbol;
        /// <summary>
        /// Controls both name matching for sent invitations and whether the contact picker can
        /// open.
        /// </summary>
        private readonly bool _permissionGranted;
        private readonly Action<List<string>, SplitPaymentsFragment> _onDoneAction;
        /// <summary>
        /// Stays empty without the contacts permission. It feeds both name matching and the picker.
        /// </summary>
        private List<Contact> _phoneContacts = new List<Contact>();
        private SplitPaymentsListAdapter _splitPaymentsListAdapter;

        public SplitPaymentsFragment(List<SplitPayment> invitations, bool canAddNewRequests, bool didPayForFare, string currencySymbol, bool permissionGranted, Action<List<string>, SplitPaymentsFragment> onDone)
        {
            _sentInvitations = invitations;
            _canAddNewRequests = canAddNewRequests;
            _didPayForFare = didPayForFare;
            _currencySymbol = currencySymbol;
            _permissionGranted = permissionGranted;
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SplitPaymentsFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            // Sent invitations show the contact's name where the phone knows the number.
            if (_permissionGranted)
            {
                // Names are matched on MatchingPhoneNumberEx. A sent invitation whose number is
                // not among the phone's contacts gets a null UserName, replacing any name it had.
                _phoneContacts = TrackingDetailsFragment.PhoneContacts(Activity);
                foreach (var invitation in _sentInvitations.Where(i => !string.IsNullOrEmpty(i.MatchingPhoneNumberEx)))
                {
                    invitation.UserName = _phoneContacts.FirstOrDefault(c => c.MatchingPhoneNumberEx == invitation.MatchingPhoneNumberEx)?.Name;
                }
            }

            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Visibility = _canAddNewRequests ? ViewStates.Visible : ViewStates.Gone;
            // The dialog's first action opens the contact picker. The second adds an empty row for
            // a typed number and rebinds.
            btnAdd.Click += (sender, args) => new SplitPaymentAddDialogFragment(PickPhoneContacts, () =>
            {
                _manualInvitations.Add(new SplitPayment());
                BindInvitations();
            }).Show(FragmentManager, "Add Split Payment Contact Dialog");

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            // Done does not remove the fragment; the callback receives this fragment so it can
            // remove it.
            btnDone.Click += (sender, args) => _onDoneAction?.Invoke(NewMobileNumbers(), this);

            var rvInvitations = view.FindViewById<RecyclerView>(Resource.Id.rvInvitations);
            // The resend confirmation is titled with the invitee's name, or the mobile when no
            // name is known. Confirming passes only that invitation's number to the same done
            // callback.
            _splitPaymentsListAdapter = new SplitPaymentsListAdapter(_currencySymbol, _sentInvitations, _newInvitations, _manualInvitations, _canAddNewRequests, _didPayForFare, invitation =>
                new LORRIRIAAlertDialogWithTwoButtons(Resources.GetString(Resource.String.resend_invite), invitation.UserName ?? invitation.Mobile, Resources.GetString(Resource.String.cancel), Resources.GetString(Resource.String.resend_invite), null,
                    () => _onDoneAction?.Invoke(new List<string> { invitation.MatchingPhoneNumber }, this)).Show(FragmentManager, "Resend Invite Dialog"));
            rvInvitations.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            rvInvitations.SetAdapter(_splitPaymentsListAdapter);

            return view;
        }

        /// <summary>
        /// The picked and typed numbers, each once.
        /// </summary>
        public List<string> NewMobileNumbers()
        {
            // Empty numbers from unfilled rows are dropped and duplicates collapsed. Numbers
            // already sent are not excluded. For example, picked A and B plus typed A and an empty
            // row give [A, B].
            return _newInvitations.Concat(_manualInvitations).Select(i => i.MatchingPhoneNumber).Where(number => number.Length > 0).Distinct().ToList();
        }

        private void PickPhoneContacts()
        {
            // Without the permission an alert explains why, and the picker never opens.
            if (!_permissionGranted)
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.contacts), Resources.GetString(Resource.String.enable_contact_permission), Activity);
                return;
            }

            // The picker receives Clone results rather than the held contacts. Its selection
            // becomes new rows carrying the mobile and name, the picker is removed, and the list
            // rebinds.
            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new ContactsFragment(_phoneContacts.Select(c => c.Clone() as Contact).ToList(), (selectedContacts, fragment) =>
            {
                _newInvitations.AddRange(selectedContacts.Select(c => new SplitPayment { Mobile = c.PhoneNumber, UserName = c.Name }));
                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                BindInvitations();
            }));
        }

        private void BindInvitations()
        {
            // Runs after any change to the three lists and needs the adapter built in
            // OnCreateView.
            _splitPaymentsListAdapter.UpdateAllIndex();
            _splitPaymentsListAdapter.NotifyDataSetChanged();
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // Leaving drops any picked or typed numbers without calling the done callback.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }

        #endregion
    }
}
