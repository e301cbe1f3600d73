/*
 * Lists the mobile numbers allowed to follow a trip, plus new ones picked from the phone or typed,
 * all through one adapter that shares three lists. Whether onDone is null selects the mode. With a
 * callback, Done simply hands over the new numbers. Without one, Done asks for a PIN, saves the
 * numbers through GlobalBookerModel, then rebuilds the added list from the model's
 * TrackMyTaxiContacts and clears the pending lists. A swipe helper is given the adapter and this
 * fragment. RemoveTrackingContact also asks for the PIN before calling the service, and removes
 * the row only on success. PhoneContacts is static and is also used by SplitPaymentsFragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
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
    /// The mobile numbers that may follow a trip: those added, then new ones picked from the
    /// phone's contacts or typed. With a callback (a booking's contacts) Done hands the new
    /// numbers to it. Without one (the customer's own contacts) Done saves them under a
    /// four-digit PIN, and a contact swiped away is removed only with that PIN.
    /// </summary>
    public class TrackingDetailsFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// The caller's list; names are set in place, and after a successful save its contents are
        /// replaced.
        /// </summary>
        private readonly List<TrackMyTaxiData> _addedContacts;
        /// <summary>
        /// Shared by reference with the adapter, so they are cleared or extended, never reassigned.
        /// </summary>
        private readonly List<TrackMyTaxiData> _newContacts = new List<TrackMyTaxiData>();
        private readonly List<TrackMyTaxiData> _manualContacts = new List<TrackMyTaxiData>();
        private readonly bool _canAddContacts;
        private readonly Action<List<string>, TrackingDetailsFragment> _onDoneAction;
        private List<Contact> _phoneContacts = new List<Contact>();
        /// <summary>
        /// Not readonly because GetContacts can update it, for example once the permission is
        /// granted later.
        /// </summary>
        private bool _permissionGranted;
        /// <summary>
        /// Null until OnCreateView runs, which is why BindContacts checks it.
        /// </summary>
        private ParentTrackerListAdapter _parentTrackerListAdapter;
        private ProgressBar _progressBar;

        public TrackingDetailsFragment(List<TrackMyTaxiData> contacts, bool canAddContacts, bool permissionGranted, Action<List<string>, TrackingDetailsFragment> onDone = null)
        {
            _addedContacts = contacts;
            _canAddContacts = canAddContacts;
            _permissionGranted = permissionGranted;
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.TrackingDetailsFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Visibility = _canAddContacts ? ViewStates.Visible : ViewStates.Gone;
            btnAdd.Click += (sender, args) => new SplitPaymentAddDialogFragment(PickPhoneContacts, () =>
            {
                _manualContacts.Add(new TrackMyTaxiData());
                BindContacts();
            }).Show(FragmentManager, "Add Tracking Contact Dialog");

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (sender, args) => SaveNewContacts();

            var rvParentTrackerContacts = view.FindViewById<RecyclerView>(Resource.Id.rvParentTrackerContacts);
            // The last argument is true only in own-contacts mode, where there is no callback.
            _parentTrackerListAdapter = new ParentTrackerListAdapter(_addedContacts, _newContacts, _manualContacts, _canAddContacts, _onDoneAction == null);
            rvParentTrackerContacts.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            rvParentTrackerContacts.SetAdapter(_parentTrackerListAdapter);
            // The swipe callback receives the adapter, the root view and this fragment.
            new ItemTouchHelper(new ParentTrackerItemTouchHelperCallback(_parentTrackerListAdapter, view, this)).AttachToRecyclerView(rvParentTrackerContacts);

            // The first binding of the list happens here, after the names are filled in.
            GetContacts(_permissionGranted);

            return view;
        }

        /// <summary>
        /// With the contacts permission the phone's contacts are read, and each listed number
        /// found among them shows the contact's name.
        /// </summary>
        public void GetContacts(bool permissionGranted)
        {
            // Stored so later calls to PickPhoneContacts use the newest answer. Without the
            // permission, the names and any earlier contact list are left as they were.
            _permissionGranted = permissionGranted;
            if (permissionGranted)
            {
                _phoneContacts = PhoneContacts(Activity);
                foreach (var contact in _addedContacts.Where(c => !string.IsNullOrEmpty(c.MatchingPhoneNumberEx)))
                {
                    // A number not found among the phone's contacts sets UserName to null.
                    contact.UserName = _phoneContacts.FirstOrDefault(c => c.MatchingPhoneNumberEx == contact.MatchingPhoneNumberEx)?.Name;
                }
            }

            BindContacts();
        }

        /// <summary>
        /// Asks for the PIN the contact was added with and removes it; onDone gets whether it was
        /// removed. A wrong PIN offers to send the PIN to the customer's mobile.
        /// </summary>
        public void RemoveTrackingContact(TrackMyTaxiData contact, Action<bool> onDone)
        {
            // The dialog's second action is a cancel, which reports false so the caller can
            // restore a swiped row.
            new PinInfoDialog(pin =>
            {
                _progressBar.Visibility = ViewStates.Visible;
                GlobalBookerModel.Instance.RemoveTrackMyTaxiContact(contact, pin.ToString(), (success, message) => Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    if (success)
                    {
                        // The contact leaves the local list only after the service confirms the
                        // removal.
                        _addedContacts.Remove(contact);
                        BindContacts();
                        onDone?.Invoke(true);
                        return;
                    }

                    // Failure is reported before the dialog opens. The dialog offers to have the
                    // PIN sent for this contact's ID and shows the service's reply.
                    onDone?.Invoke(false);
                    new LORRIRIAAlertDialogWithTwoButtons(Resources.GetString(Resource.String.tracking_details), message, Resources.GetString(Resource.String.cancel), Resources.GetString(Resource.String.send_pin_to_mobile), null,
                        () => GlobalBookerModel.Instance.TrackMyTaxiForgotPin(contact.ID, pinMessage => Activity?.RunOnUiThread(() =>
                            MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.parental_pin), pinMessage, Activity))))
                        .Show(FragmentManager, "Remove Tracking Contact Failed Dialog");
                }));
            }, () => onDone?.Invoke(false)).Show(FragmentManager, "Tracking Contact PIN Dialog");
        }

        /// <summary>
        /// The phone's contacts that have a number, one for each number.
        /// </summary>
        public static List<Contact> PhoneContacts(Context context)
        {
            var contacts = new List<Contact>();
            // One row per phone number, so a contact with two numbers yields two entries sharing
            // one Identifier. A null cursor makes the loop's condition false and returns an empty
            // list.
            using (var cursor = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, null, null, null, null))
            {
                while (cursor?.MoveToNext() == true)
                {
                    contacts.Add(new Contact
                    {
                        Identifier = cursor.GetString(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId)),
                        Name = cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.DisplayName)),
                        PhoneNumber = cursor.GetString(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.Number))
                    });
                }
            }

            return contacts;
        }

        /// <summary>
        /// The new and typed numbers, each once, without those already added.
        /// </summary>
        public List<string> NewMobileNumbers()
        {
            // Drops empty rows and numbers already added, then removes duplicates. Example: added
            // 0712; picked 0712 and 0799; typed 0799 gives [0799].
            return _newContacts.Concat(_manualContacts).Select(c => c.MatchingPhoneNumber)
                .Where(number => number.Length > 0 && _addedContacts.All(c => c.MatchingPhoneNumber != number)).Distinct().ToList();
        }

        private void PickPhoneContacts()
        {
            if (!_permissionGranted)
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.contacts), Resources.GetString(Resource.String.enable_contact_permission), Activity);
                return;
            }

            FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new ContactsFragment(_phoneContacts.Select(c => c.Clone() as Contact).ToList(), (selectedContacts, fragment) =>
            {
                _newContacts.AddRange(selectedContacts.Select(c => new TrackMyTaxiData { Mobile = c.PhoneNumber, UserName = c.Name }));
                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                BindContacts();
            }));
        }

        private void SaveNewContacts()
        {
            var mobileNumbers = NewMobileNumbers();
            // Callback mode passes the numbers even when the list is empty, and asks for no PIN.
            if (_onDoneAction != null)
            {
                _onDoneAction(mobileNumbers, this);
                return;
            }

            // In own-contacts mode with nothing new, Done does nothing.
            if (mobileNumbers.Count == 0)
            {
                return;
            }

            new PinInfoDialog(pin =>
            {
                _progressBar.Visibility = ViewStates.Visible;
                // All new numbers are sent in one call under the single PIN entered.
                GlobalBookerModel.Instance.AddTrackMyTaxiContacts(mobileNumbers, pin.ToString(), (success, message) => Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    if (success)
                    {
                        // The added list is rebuilt from clones of the model's
                        // TrackMyTaxiContacts, or left empty if the model has none.
                        _addedContacts.Clear();
                        _addedContacts.AddRange(GlobalBookerModel.Instance.TrackMyTaxiContacts?.Contacts?.Select(c => c.Clone() as TrackMyTaxiData) ?? Enumerable.Empty<TrackMyTaxiData>());
                        _newContacts.Clear();
                        _manualContacts.Clear();
                        // Reapplies the phone names to the rebuilt list and rebinds.
                        GetContacts(_permissionGranted);
                    }

                    // The service's message is shown on success and on failure.
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.tracking_details), message, Activity);
                }));
            }, null).Show(FragmentManager, "Tracking Contacts PIN Dialog");
        }

        private void BindContacts()
        {
            // The null checks let the public GetContacts run before the view exists.
            _parentTrackerListAdapter?.UpdateAllIndex();
            _parentTrackerListAdapter?.NotifyDataSetChanged();
        }

        #region IBackButton Implementation

        /// <summary>
        /// The customer's own contacts fill their activity, which closes; a booking's contacts
        /// lie over the booking, which shows again.
        /// </summary>
        public void OnBackButtonClick()
        {
            // Own-contacts mode fills its own activity, so the activity closes; a booking's
            // contacts lie over the booking, so only this fragment is removed.
            if (_onDoneAction == null)
            {
                Activity?.Finish();
            }
            else
            {
                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
            }
        }

        #endregion
    }
}
