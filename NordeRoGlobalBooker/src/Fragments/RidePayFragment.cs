/*
 * Drives the ride-pay flow: the user enters a car number and, when configuration enables it, a
 * promo code, then asks for a booking paid by card. The retrieve button asks the shared
 * GlobalBookerModel for service details at the last known location, and only a serviced result
 * moves on to ValidateCard. ValidateCard picks the card in one of four ways: a preselected card
 * whose provider matches an active gateway, a single valid card, a choice made in
 * RegisteredCardsFragment, or a new card from AddCardFragment. RetrieveBooking then sends the
 * request and, on success, opens BookingStatusActivity and finishes this activity three seconds
 * later.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NordeRo.GlobalBooker.Fragments
{
    public class RidePayFragment : Android.Support.V4.App.Fragment
    {
        private RelativeLayout _rootLayout;
        private TextView _lblRidePayHeading;
        private EditText _txtCarNumber;
        private LinearLayout _llPromoCode;
        private EditText _txtPromoCode;
        private Button _btnRetirveMyCode;
        private ProgressBar _progressBar;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.RidePayFragment, null);

            _rootLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            Android.Support.V7.Widget.Toolbar toolbar = rootView.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
                toolbar.SetBackgroundColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));

            (Activity as Android.Support.V7.App.AppCompatActivity).SetSupportActionBar(toolbar);
            Android.Support.V7.App.ActionBar actionBar = (Activity as Android.Support.V7.App.AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);

            // Replaces the up arrow with the home menu icon, drawn at 75 by 75 in the colour from
            // menuIconColor.
            Bitmap sidebarIcon = AppStyle.ImageOfHomeMenuIcon(new RectF(0, 0, 75, 75), (int)Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
            actionBar.SetHomeAsUpIndicator(new BitmapDrawable(Resources, sidebarIcon));

            _lblRidePayHeading = rootView.FindViewById<TextView>(Resource.Id.lblRidePayHeading);
            // The heading keeps its layout text unless the configuration supplies a non-blank
            // RidePayDisplayText.
            if (!string.IsNullOrWhiteSpace(GlobalBookerModel.Instance.AppConfiguration?.RidePayDisplayText))
            {
                _lblRidePayHeading.Text = GlobalBookerModel.Instance.AppConfiguration?.RidePayDisplayText;
            }

            _txtCarNumber = rootView.FindViewById<EditText>(Resource.Id.txtCarNumber);
            _txtCarNumber.Hint = GlobalBookerModel.Instance.AppConfiguration?.CarLabel;
            // The retrieve button is enabled only while the car number holds a non-whitespace
            // character; it starts disabled below. The handler reads the field when the event
            // fires, by which point the button has been assigned.
            _txtCarNumber.TextChanged += (sender, args) =>
            {
                _btnRetirveMyCode.Enabled = !string.IsNullOrWhiteSpace(args.Text.ToString()?.Trim());
            };
            // The keyboard action submits directly when the promo row is hidden, and otherwise
            // moves focus to the promo code field.
            _txtCarNumber.EditorAction += (sender, args) =>
            {
                if (_llPromoCode.Visibility == ViewStates.Gone)
                {
                    _btnRetirveMyCode.PerformClick();
                }
                else
                {
                    _txtPromoCode.RequestFocus();
                }
            };

            _llPromoCode = rootView.FindViewById<LinearLayout>(Resource.Id.llPromoCode);
            // Hidden when the configuration is missing or the flag is null or false.
            _llPromoCode.Visibility = (GlobalBookerModel.Instance.AppConfiguration?.RidePayPromocodeEnabled ?? false) ? ViewStates.Visible : ViewStates.Gone;

            _txtPromoCode = rootView.FindViewById<EditText>(Resource.Id.txtPromoCode);

            _btnRetirveMyCode = rootView.FindViewById<Button>(Resource.Id.btnRetrieveMyCode);
            _btnRetirveMyCode.Enabled = false;
            _btnRetirveMyCode.Click += (sender, args) =>
            {
                InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(_rootLayout.WindowToken, 0);

                GlobalBookerModel model = GlobalBookerModel.Instance;
                // Service details are requested for the model's last recorded location.
                // LastLocation is read without a null check, so a location must already be known.
                model.GetServiceDetails(new GEOLocation()
                {
                    Latitude = model.LastLocation.Latitude,
                    Longitude = model.LastLocation.Longitude
                },
                true, (details) =>
                {
                    // A null or unserviced result ends the flow here with no message.
                    if (details?.IsServiced == true)
                    {
                        // A card is preselected only when exactly one home card is registered.
                        // With zero or several, null is passed and ValidateCard makes the choice.
                        CreditCardRegistration card = (model.RegisteredCards?.HomeCards?.Count == 1) ? model.RegisteredCards?.HomeCards?.FirstOrDefault() : null;
                        ValidateCard(card);
                    }
                });
            };

            _progressBar = rootView.FindViewById<ProgressBar>(Resource.Id.progressBar);

            return rootView;
        }

        /// <summary>
        /// Sends the booking request for the entered car number, promo code and card, then handles
        /// the model's reply on the UI thread.
        /// </summary>
        private void RetrieveBooking(CreditCardRegistration card)
        {
            GlobalBookerModel model = GlobalBookerModel.Instance;

            // Goes through RunOnUiThread so the progress bar can be shown from whichever thread
            // this runs on; with no attached activity nothing is shown.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Visible;
            });

            // The car number and promo code go out exactly as typed, untrimmed, and the promo text
            // is sent even when its row is hidden.
            model.CreateRidePayBooking(_txtCarNumber.Text,
                                       _txtPromoCode.Text,
                                       card,
                                       (message, booking) =>
                                       {
                                           Activity?.RunOnUiThread(() =>
                                           {
                                               _progressBar.Visibility = ViewStates.Gone;

                                               // An empty message with a booking opens the status
                                               // screen, and an empty message with no booking only
                                               // hides the progress bar. A non-empty message is
                                               // shown in a dialog, and its callback opens the
                                               // status screen if a booking also came back.
                                               if (string.IsNullOrWhiteSpace(message))
                                               {
                                                   if (booking != null)
                                                   {
                                                       StartActivity(new Intent(Activity, typeof(BookingStatusActivity)));
                                                       // The activity is closed three seconds after the
                                                       // status screen starts, from a task continuation.
                                                       Task.Delay(new TimeSpan(hours: 0, minutes: 0, seconds: 3)).ContinueWith((t) => CloseActivity());
                                                   }
                                               }
                                               else
                                               {
                                                   new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.ride_pay),
                                                                              message,
                                                                              () =>
                                                                              {
                                                                                  if (booking != null)
                                                                                  {
                                                                                      StartActivity(new Intent(Activity, typeof(BookingStatusActivity)));
                                                                                      Task.Delay(new TimeSpan(hours: 0, minutes: 0, seconds: 3)).ContinueWith((t) => CloseActivity());
                                                                                  }
                                                                              }).Show(FragmentManager, "RidePay");
                                               }
                                           });
                                       });
        }

        /// <summary>
        /// Chooses the card to book with, and goes straight to AddCard when there are no home
        /// cards. A preselected card whose ProviderIdentifier equals an active gateway's Identifier
        /// is booked at once, with no expiry check. Otherwise the home cards are filtered to those
        /// that belong to an active gateway, and the size of that list decides between booking,
        /// choosing and adding a card.
        /// </summary>
        private void ValidateCard(CreditCardRegistration ridePaycard)
        {
            GlobalBookerModel model = GlobalBookerModel.Instance;

            List<CreditCardRegistration> registeredCards = model.RegisteredCards?.HomeCards;
            if (registeredCards?.Count > 0)
            {
                bool shouldAddCard = true;
                // A missing gateway list becomes an empty sequence, which leaves shouldAddCard
                // true.
                foreach (PaymentGatewaySettings gateway in model.HomeServiceDetails?.PaymentGateways?.Where(pg => pg.IsActive) ?? Enumerable.Empty<PaymentGatewaySettings>())
                {
                    if (ridePaycard?.ProviderIdentifier == gateway.Identifier)
                    {
                        shouldAddCard = false;
                        break;
                    }
                }

                if (!shouldAddCard)
                {
                    RetrieveBooking(ridePaycard);
                    return;
                }
                else
                {
                    IEnumerable<PaymentGatewaySettings> gateways = model.HomeServiceDetails?.PaymentGateways?.Where(pg => pg.IsActive);
                    List<CreditCardRegistration> validCards = new List<CreditCardRegistration>();
                    if (gateways != null)
                    {
                        foreach (PaymentGatewaySettings paymentGateway in gateways)
                        {
                            // For each active gateway, cards whose ProviderIdentifier matches are
                            // added first, then cards matched by global identifier.
                            List<CreditCardRegistration> providerCards = (from card in registeredCards where card.ProviderIdentifier == paymentGateway.Identifier select card).ToList();
                            if (providerCards.Any())
                            {
                                validCards.AddRange(providerCards);
                            }

                            List<CreditCardRegistration> tokenizedCards = (from card in registeredCards where card.ProviderGlobalIdentifier == paymentGateway.GlobalIdentifier select card).ToList();
                            if (tokenizedCards.Any())
                            {
                                // A global-identifier match is skipped if its Identifier is
                                // already listed. For example, with gateway A active, card 1
                                // (ProviderIdentifier A) and card 2 (ProviderGlobalIdentifier
                                // equal to A's GlobalIdentifier) both enter the list, and card 1
                                // is not added a second time if it also matches here.
                                IEnumerable<CreditCardRegistration> valid = from card in tokenizedCards where validCards.All(validCard => card.Identifier != validCard.Identifier) select card;
                                validCards.AddRange(valid);
                            }
                        }
                    }

                    // A single valid card is booked unless its IsValidExpiry is false, in which
                    // case the user adds a new card instead.
                    if (validCards.Count == 1)
                    {
                        CreditCardRegistration validCard = validCards.First();
                        if (validCard?.IsValidExpiry == false)
                        {
                            AddCard();
                            return;
                        }

                        RetrieveBooking(validCard);
                    }
                    else if (validCards.Count > 1)
                    {
                        // With several valid cards the user picks one in RegisteredCardsFragment.
                        // The picker is removed, then the booking uses the Clone result of the
                        // chosen registration, and a null registration is passed on as null.
                        FragmentsManager.Instance.AddFragment(Activity as Android.Support.V7.App.AppCompatActivity, Resource.Id.frameContainer,
                                                              new RegisteredCardsFragment(true, null,
                                                                                          (registration, fragment) =>
                                                                                          {
                                                                                              FragmentsManager.Instance.RemoveFragment(Activity as Android.Support.V7.App.AppCompatActivity, fragment, true, true);
                                                                                              RetrieveBooking(registration?.Clone() as CreditCardRegistration);
                                                                                          },
                                                                                          null),
                                                              false, null, false);
                    }
                    else
                    {
                        // No home card belongs to an active gateway, so a new card is requested.
                        AddCard();
                    }
                }
            }
            else
            {
                AddCard();
            }
        }

        /// <summary>
        /// Clears the host activity's fragment back stack, then finishes the activity if it is
        /// still attached.
        /// </summary>
        private void CloseActivity()
        {
            FragmentsManager.Instance.ClearBackStack(Activity as Android.Support.V7.App.AppCompatActivity);
            Activity?.Finish();
        }

        /// <summary>
        /// Opens AddCardFragment for the home service's default gateway, which may be null. Its
        /// callback always removes that fragment and books only when it reports success with a
        /// registration; otherwise no booking is made.
        /// </summary>
        private void AddCard()
        {
            GlobalBookerModel model = GlobalBookerModel.Instance;

            PaymentGatewaySettings targetGateway = model.HomeServiceDetails?.DefaultPaymentGateway;

            FragmentsManager.Instance.AddFragment(Activity as Android.Support.V7.App.AppCompatActivity,
                                                  Resource.Id.frameContainer,
                                                  new AddCardFragment(targetGateway, true, false, false,
                                                  (isSuccess, registration, addCardFragment) =>
                                                  {
                                                      FragmentsManager.Instance.RemoveFragment(Activity as Android.Support.V7.App.AppCompatActivity, addCardFragment, true, true);
                                                      if (isSuccess && registration != null)
                                                      {
                                                          RetrieveBooking(registration.Clone() as CreditCardRegistration);
                                                      }
                                                  },
                                                  new Func<string, bool>(IsValidProfileName)),
                                                  false, null, false);
        }

        public bool IsValidProfileName(string profileName)
        {
            return true;
        }
    }
}
