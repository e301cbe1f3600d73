/*
 * Holds the state of the account-linking screen. _account is a private copy that row dialogs and
 * the cost-centre picker write into. _accountItems is the one list the adapter reads, so it must
 * be changed in place and followed by NotifyDataSetChanged. RetrieveRequiredDetails rebuilds that
 * list whenever an account number is preloaded or entered. Saving goes through
 * MissingDetailMessage, then AuthenticateAccount, then UpdateAccountDetails in that order. Results
 * come back through Activity.RunOnUiThread.
 */
using System;
using System.Collections.Generic;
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
    /// Links a business account. The account number comes first; the service then says which
    /// PINs, user number and cost centre the account needs, and those rows appear. Done checks
    /// every row is filled, authenticates the account, saves it to the customer and hands it to
    /// the callback.
    /// </summary>
    public class AccountFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Never null after construction. Every edit writes here, and the caller's object is not
        /// touched.
        /// </summary>
        private readonly AccountDetails _account;
        /// <summary>
        /// Invoked only by ShowSaveResult after a successful save. It receives the edited copy
        /// together with this fragment.
        /// </summary>
        private readonly Action<AccountDetails, AccountFragment> _onDoneAction;
        /// <summary>
        /// Shared by reference with the adapter and starts with just the number row. The order of
        /// the list is both the display order and the order MissingDetailMessage checks.
        /// </summary>
        private readonly List<AccountItemType> _accountItems = new List<AccountItemType> { AccountItemType.AccountNumber };
        /// <summary>
        /// Replaced by each successful lookup and never null, because a null list from the service
        /// becomes an empty one.
        /// </summary>
        private List<NameIdentifierPair> _costCentres = new List<NameIdentifierPair>();
        /// <summary>
        /// Created in OnCreateView; the edit and lookup callbacks use it later to refresh the rows.
        /// </summary>
        private AccountDetailsListAdapter _accountDetailsListAdapter;
        private ProgressBar _progressBar;

        public AccountFragment(Action<AccountDetails, AccountFragment> onDone) : this(null, onDone)
        {
        }

        /// <summary>
        /// The screen edits a copy of the account given, or a new one.
        /// </summary>
        public AccountFragment(AccountDetails account, Action<AccountDetails, AccountFragment> onDone)
        {
            // `as` binds before `??`, so a null account, or a Clone result that is not
            // AccountDetails, falls back to a fresh AccountDetails.
            _account = account?.Clone() as AccountDetails ?? new AccountDetails();
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AccountsFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The toolbar's up arrow takes the same path as the back button and leaves without
            // saving.
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var rvAccount = view.FindViewById<RecyclerView>(Resource.Id.rvAccount);
            // Passing `() => this` lets the adapter reach ItemDescription at bind time, so it
            // always shows the current values of _account.
            _accountDetailsListAdapter = new AccountDetailsListAdapter(_accountItems, () => this, EditItem);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            rvAccount.SetLayoutManager(layoutManager);
            rvAccount.SetAdapter(_accountDetailsListAdapter);
            rvAccount.AddItemDecoration(new DividerItemDecoration(rvAccount.Context, layoutManager.Orientation));

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (sender, args) => SaveAccount();

            // Only a preloaded number triggers the lookup here. A new account shows the number row
            // alone until a number is entered through EditItem.
            if (!string.IsNullOrWhiteSpace(_account.AccountNumber))
            {
                RetrieveRequiredDetails();
            }

            return view;
        }

        /// <summary>
        /// The value a row shows; PIN rows are masked by the list itself.
        /// </summary>
        public string ItemDescription(AccountItemType accountItemType)
        {
            // CostCentre, and any other value not listed, falls through to the cost centre name.
            switch (accountItemType)
            {
                case AccountItemType.AccountNumber:
                    return _account.AccountNumber;
                case AccountItemType.AccountPin:
                    return _account.AccountPIN;
                case AccountItemType.UserNumber:
                    return _account.UserNumber;
                case AccountItemType.UserPin:
                    return _account.UserPIN;
                default:
                    return _account.CostCentreName;
            }
        }

        /// <summary>
        /// The id of the message for the first row left empty (required for the cost centre), or 0
        /// when every row is filled.
        /// </summary>
        public int MissingDetailMessage()
        {
            // Walks the visible rows in display order. With rows AccountNumber, AccountPin and
            // CostCentre, and the PIN and cost centre both blank, this returns
            // invalid_account_pin.
            foreach (var accountItemType in _accountItems)
            {
                // Null, empty and whitespace-only values all count as missing.
                if (string.IsNullOrWhiteSpace(ItemDescription(accountItemType)))
                {
                    switch (accountItemType)
                    {
                        case AccountItemType.AccountNumber:
                            return Resource.String.invalid_account_number;
                        case AccountItemType.AccountPin:
                            return Resource.String.invalid_account_pin;
                        case AccountItemType.UserNumber:
                            return Resource.String.invalid_user_number;
                        case AccountItemType.UserPin:
                            return Resource.String.invalid_user_pin;
                        default:
                            // SaveAccount checks for this id to title the alert with the cost
                            // centre rather than the account.
                            return Resource.String.@required;
                    }
                }
            }

            // Resource ids are never 0, so 0 safely means that every shown row is filled.
            return 0;
        }

        private void EditItem(AccountItemType accountItemType)
        {
            if (accountItemType == AccountItemType.CostCentre)
            {
                // The current choice is passed as a pair built from the account's id and name
                // fields.
                var selectedCostCentre = new NameIdentifierPair { Identifier = _account.CostCentreID, Name = _account.CostCentreName };
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new CostCentresFragment(selectedCostCentre, _costCentres, (costCentre, fragment) =>
                {
                    // A null choice clears both the id and the name.
                    _account.CostCentreID = costCentre?.Identifier;
                    _account.CostCentreName = costCentre?.Name;
                    // The picker is removed first, then the list refreshes to show the new name.
                    FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                    _accountDetailsListAdapter.NotifyDataSetChanged();
                }));
                return;
            }

            var isPin = accountItemType == AccountItemType.AccountPin || accountItemType == AccountItemType.UserPin;
            // CostCentre returned earlier, so the last branch of this chain covers UserPin only.
            var titleId = accountItemType == AccountItemType.AccountNumber ? Resource.String.account_num : accountItemType == AccountItemType.AccountPin ? Resource.String.pin
                : accountItemType == AccountItemType.UserNumber ? Resource.String.user_num : Resource.String.user_pin;
            new AccountInfoDialogFragment(Resources.GetString(titleId), ItemDescription(accountItemType), accountItemType != AccountItemType.AccountNumber, isPin, value =>
            {
                switch (accountItemType)
                {
                    case AccountItemType.AccountNumber:
                        // Trimmed; a null from the dialog stays null, and MissingDetailMessage
                        // counts it as missing.
                        _account.AccountNumber = value?.Trim();
                        break;
                    case AccountItemType.AccountPin:
                        _account.AccountPIN = value?.Trim();
                        break;
                    case AccountItemType.UserNumber:
                        _account.UserNumber = value?.Trim();
                        break;
                    default:
                        _account.UserPIN = value?.Trim();
                        break;
                }

                // The list refreshes before the lookup, so the new number shows at once.
                _accountDetailsListAdapter.NotifyDataSetChanged();
                if (accountItemType == AccountItemType.AccountNumber)
                {
                    // A new number restarts the lookup. PIN or user values typed earlier stay on
                    // _account even if their rows disappear, and MissingDetailMessage then skips
                    // them.
                    RetrieveRequiredDetails();
                }
            }).Show(FragmentManager, "Account Detail Dialog");
        }

        /// <summary>
        /// Asks what the account number needs and shows a row for each; the account's flags are
        /// kept with it.
        /// </summary>
        private void RetrieveRequiredDetails()
        {
            _progressBar.Visibility = ViewStates.Visible;
            // The result may arrive off the UI thread. It is handled through RunOnUiThread and
            // dropped when the fragment has no activity.
            GlobalBookerModel.Instance.GetRequiredDetailsForAccount(_account, (requiredDetails, errorMessage) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // A failed lookup leaves the rows, flags and cost centres as they were.
                if (requiredDetails == null)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.account), errorMessage, Activity);
                    return;
                }

                // Inactive wins over suspended: an inactive account gets inactive_account, and an
                // active but suspended one gets account_suspended. Either way the rows are still
                // rebuilt.
                if (!requiredDetails.Active || requiredDetails.Suspended)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.account), Resources.GetString(requiredDetails.Active ? Resource.String.account_suspended : Resource.String.inactive_account), Activity);
                }

                _costCentres = requiredDetails.CostCentres ?? new List<NameIdentifierPair>();
                _account.OrderNumberRequired = requiredDetails.OrderNumberRequired;
                _account.AllowFreeFormCostCentre = requiredDetails.AllowFreeFormCostCentre;
                _account.ExternallyVerified = requiredDetails.ExternallyVerified;
                _account.RequiresCoPayment = requiredDetails.RequiresCoPayment;

                // Rebuilt from scratch. AccountNumber always stays first, and the optional rows
                // are added in this fixed order.
                _accountItems.Clear();
                _accountItems.Add(AccountItemType.AccountNumber);
                if (requiredDetails.AccountPinRequired)
                    _accountItems.Add(AccountItemType.AccountPin);
                if (requiredDetails.UserNumberRequired)
                    _accountItems.Add(AccountItemType.UserNumber);
                if (requiredDetails.UserPinRequired)
                    _accountItems.Add(AccountItemType.UserPin);
                if (requiredDetails.CostCentreRequired)
                    _accountItems.Add(AccountItemType.CostCentre);
                _accountDetailsListAdapter.NotifyDataSetChanged();
            }));
        }

        private void SaveAccount()
        {
            // Checked before any network call, so an incomplete form never reaches the service.
            int messageId = MissingDetailMessage();
            if (messageId != 0)
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(messageId == Resource.String.@required ? Resource.String.cost_centre : Resource.String.account), Resources.GetString(messageId), Activity);
                return;
            }

            _progressBar.Visibility = ViewStates.Visible;
            // Only a successful authentication leads on to UpdateAccountDetails. A failure goes
            // straight to ShowSaveResult with the service's message.
            GlobalBookerModel.Instance.AuthenticateAccount(_account, (authenticated, authenticationError) =>
            {
                if (!authenticated)
                {
                    ShowSaveResult(false, authenticationError);
                    return;
                }

                // ShowSaveResult matches the (bool, string) callback, so the update's outcome goes
                // straight to it.
                GlobalBookerModel.Instance.UpdateAccountDetails(_account, ShowSaveResult);
            });
        }

        private void ShowSaveResult(bool success, string errorMessage)
        {
            // Both callbacks may come from background threads, so the result is shown through
            // RunOnUiThread, and nothing happens when the fragment has no activity.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                if (success)
                {
                    // On success the fragment does not remove itself; it passes itself to the
                    // callback along with the account.
                    _onDoneAction?.Invoke(_account, this);
                }
                else
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.account), errorMessage, Activity);
                }
            });
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // Leaving this way drops every edit, because only the private copy was changed.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }

        #endregion
    }
}
