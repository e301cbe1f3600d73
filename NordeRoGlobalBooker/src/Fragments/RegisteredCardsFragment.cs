/*
 * _cards holds clones of the model's home or roaming cards and is the list given to the adapter;
 * BindCards refills it from the model after every add, removal or default change. Taps go through
 * CardSelected either to the caller or to MakeDefault. Add stacks an AddCardFragment that checks
 * new names with IsValidProfileName. Each service call shows the progress bar and handles its
 * answer on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The customer's home or roaming cards. With a select callback a tap picks the card for the
    /// caller; without one a tap makes the card the default. A card swiped away is removed from
    /// the customer. With a payment gateway given, a new card can be added for it.
    /// </summary>
    public class RegisteredCardsFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Chooses between the model's home and roaming cards and is passed to every card service
        /// call.
        /// </summary>
        private readonly bool _isHome;
        private readonly PaymentGatewaySettings _paymentGateway;
        private readonly Action<CreditCardRegistration, RegisteredCardsFragment> _onSelectAction;
        private readonly Action<RegisteredCardsFragment> _onCloseAction;
        /// <summary>
        /// Created once and refilled in place, since this same object is given to the adapter.
        /// </summary>
        private readonly List<CreditCardRegistration> _cards = new List<CreditCardRegistration>();
        private RegisteredCardsListAdapter _registeredCardsListAdapter;
        private ProgressBar _progressBar;

        public RegisteredCardsFragment(bool isHome, PaymentGatewaySettings paymentGateway, Action<CreditCardRegistration, RegisteredCardsFragment> onSelect, Action<RegisteredCardsFragment> onClose)
        {
            _isHome = isHome;
            _paymentGateway = paymentGateway;
            _onSelectAction = onSelect;
            _onCloseAction = onClose;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RegisteredCardsFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Visibility = _paymentGateway == null ? ViewStates.Gone : ViewStates.Visible;
            btnAdd.Click += (sender, args) =>
            {
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new AddCardFragment(_paymentGateway, _isHome, false, false, (isSuccess, registration, addCardFragment) =>
                {
                    // The list is rebuilt whether or not the card was added; isSuccess is not
                    // checked.
                    FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, addCardFragment, true, true);
                    BindCards();
                }, IsValidProfileName));
            };

            var rvCards = view.FindViewById<RecyclerView>(Resource.Id.rvCards);
            _registeredCardsListAdapter = new RegisteredCardsListAdapter(_cards);
            _registeredCardsListAdapter.CardSelected += (sender, card) =>
            {
                // In select mode every tap goes to the caller, the default card included;
                // otherwise tapping the default card does nothing.
                if (_onSelectAction != null)
                {
                    _onSelectAction(card, this);
                }
                else if (!card.IsDefault)
                {
                    MakeDefault(card);
                }
            };
            rvCards.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            rvCards.SetAdapter(_registeredCardsListAdapter);
            new ItemTouchHelper(new RegisteredCardItemTouchHelperCallback(_registeredCardsListAdapter, view, this)).AttachToRecyclerView(rvCards);

            // Filled after the adapter is attached; NotifyDataSetChanged in BindCards shows the
            // rows.
            BindCards();

            return view;
        }

        /// <summary>
        /// Removes the card from the customer; onDone gets whether it was removed, and the list
        /// then shows the cards the service still has.
        /// </summary>
        public void RemoveCard(CreditCardRegistration card, Action<bool> onDone)
        {
            _progressBar.Visibility = ViewStates.Visible;
            // The card is sent as the listed clone; the returned cards are not used, and BindCards
            // rereads the model instead.
            GlobalBookerModel.Instance.RemoveCard(card, null, _isHome, (cards, errorMessage) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // onDone runs before the list is rebuilt and before any error alert, with true
                // only when no error message came back.
                onDone?.Invoke(errorMessage == null);
                BindCards();
                if (errorMessage != null)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.registered_cards), errorMessage, Activity);
                }
            }));
        }

        /// <summary>
        /// A new card's name must differ from the names of the cards already listed.
        /// </summary>
        public bool IsValidProfileName(string profileName)
        {
            // Names are compared trimmed and ignoring case, so with a card named "Visa " the name
            // "visa" is refused. Two null names also compare equal.
            return !_cards.Any(card => string.Equals(card.CardName?.Trim(), profileName?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private void MakeDefault(CreditCardRegistration card)
        {
            // The default flag is set on a further clone, so the listed card stays unchanged until
            // BindCards reloads from the model.
            var defaultCard = card.Clone() as CreditCardRegistration;
            defaultCard.IsDefault = true;

            _progressBar.Visibility = ViewStates.Visible;
            GlobalBookerModel.Instance.UpdateCard(defaultCard, null, _isHome, (cards, errorMessage) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // Rebuilt on failure too, so the list returns to what the model holds.
                BindCards();
                if (errorMessage != null)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.registered_cards), errorMessage, Activity);
                }
            }));
        }

        /// <summary>
        /// Copies of the model's cards, so the list never changes the stored ones.
        /// </summary>
        private void BindCards()
        {
            // With no registered cards or no list of that kind, the fallback is an empty sequence,
            // leaving an empty list.
            var registeredCards = _isHome ? GlobalBookerModel.Instance.RegisteredCards?.HomeCards : GlobalBookerModel.Instance.RegisteredCards?.RoamingCards;
            _cards.Clear();
            _cards.AddRange(registeredCards?.Select(card => card.Clone() as CreditCardRegistration) ?? Enumerable.Empty<CreditCardRegistration>());
            _registeredCardsListAdapter.NotifyDataSetChanged();
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // A close callback takes over removal; without one the fragment removes itself.
            if (_onCloseAction != null)
            {
                _onCloseAction(this);
            }
            else
            {
                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
            }
        }

        #endregion
    }
}
