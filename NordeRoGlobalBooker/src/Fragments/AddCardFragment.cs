/*
 * Hosts a card-entry screen that formats and checks card number, expiry, CVV, holder name and
 * profile name as they are typed, and enables Save only when the fields pass. Saving validates
 * again, rejects a duplicate profile name and, when the gateway needs an address check, first
 * shows an address screen and then re-enters SaveCard without validation. The gateway then returns
 * a token, which is stored with encrypted expiry and masked number. It may then set card as the
 * default payment method and ask for a default tip, and finally reports the stored registration
 * through the callback. Cards can also be filled from a camera scan after a camera permission
 * request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Card.IO;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Full-screen fragment that registers a card with a payment gateway; back handling goes
    /// through IBackButton so the host can route the hardware back key here.
    /// </summary>
    public class AddCardFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Result callback: the flag is true with the stored registration after success, and false
        /// with null when the user skips.
        /// </summary>
        readonly Action<bool, CreditCardRegistration, AddCardFragment> _callbackAction;
        /// <summary>
        /// Given the profile name, returns true when the name may be used; false stops the save
        /// with a duplicate-name alert.
        /// </summary>
        readonly Func<string, bool> _checkDuplicateNameFunc;
        readonly PaymentGatewaySettings _paymentGateway;
        /// <summary>
        /// Guards the read-and-disable of the Save button, so a second tap during a save sees the
        /// button already disabled and leaves.
        /// </summary>
        readonly object _addCardLock = new object();

        RelativeLayout _rootLayout;
        Button _btnSkip;
        ImageView _imgCard;
        EditText _txtCardNumber;
        EditText _txtCardExpiry;
        EditText _txtCVV;
        EditText _txtCardHolderName;
        EditText _txtCardProfileName;
        LinearLayout _llScanCard;
        ImageView _imgScanCard;
        LinearLayout _llGatewayCard;
        TextView _btnGatewayCard;

        CheckBox _chkAddCardAsPaymentMethod;
        Button _btnSave;
        ProgressBar _progressBar;

        /// <summary>
        /// Last formatted card number written back into the field by the text handler.
        /// </summary>
        string _cardNumber;
        /// <summary>
        /// Last formatted expiry written back into the expiry field.
        /// </summary>
        string _expiryDate;
        /// <summary>
        /// Scratch card object refilled from the fields by EnableButton and
        /// ValidationFailedMessage; SaveCard reads number, expiry and CVV from it.
        /// </summary>
        readonly CreditCard _card;
        readonly bool _isHomeGateway;
        readonly bool _addAsDefault;
        readonly bool _canBeSkipped;
        readonly bool _showChangeDefaultPaymentMethodToCard;

        /// <summary>
        /// Stays null until the address screen returns; a non-null value lets SaveCard go past the
        /// address step.
        /// </summary>
        AVSAddressDetails _addressDetails;

        /// <summary>
        /// Request code for the camera permission request; OnRequestPermissionsResult only acts on
        /// this code.
        /// </summary>
        const int RcLastCameraPermissionCheck = 1000;
        const int RcCameraUpdatesPermissionCheck = 1100;
        /// <summary>
        /// Request code passed when launching the card scanner.
        /// </summary>
        const int MyScanRequestCode = 1001;

        public AddCardFragment(PaymentGatewaySettings paymentGateway, bool isHomeGateway, bool addAsDefault, bool canBeSkipped, Action<bool, CreditCardRegistration, AddCardFragment> callbackAction,
            Func<string, bool> checkDuplicateNameFunc)
        {
            _paymentGateway = paymentGateway;
            _isHomeGateway = isHomeGateway;
            _addAsDefault = addAsDefault;
            _callbackAction = callbackAction;
            _checkDuplicateNameFunc = checkDuplicateNameFunc;
            _canBeSkipped = canBeSkipped;
            _card = new CreditCard();
            // Home and roaming gateways keep separate booking defaults, so the flag chooses which
            // set is read.
            CustomerBookingDefaults defaults = _isHomeGateway ? GlobalBookerModel.Instance.HomeBookingDefaults : GlobalBookerModel.Instance.RoamingBookingDefaults;
            _showChangeDefaultPaymentMethodToCard = true;

            // When card is already the default payment method, the "use as payment method" option
            // is not offered; a null defaults object leaves it shown.
            if (defaults?.PaymentMethod == BookingPaymentMethod.Card)
                _showChangeDefaultPaymentMethodToCard = false;
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                                          Bundle savedInstanceState)
        {
            // Inflated without a parent, so the layout's root parameters are not applied against
            // the container.
            View view = inflater.Inflate(Resource.Layout.AddCardFragment, null);
            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);
            Android.Support.V7.Widget.Toolbar toolBar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            toolBar?.SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));

            ((AppCompatActivity)Activity).SetSupportActionBar(toolBar);

            // Only a screen that cannot be skipped gets an up arrow; a skippable one leaves
            // through the Skip button.
            if (!_canBeSkipped)
            {
                Android.Support.V7.App.ActionBar actionBar = ((AppCompatActivity)Activity).SupportActionBar;
                actionBar.SetDisplayHomeAsUpEnabled(true);

                toolBar.NavigationClick += (sender, args) =>
                {
                    OnBackButtonClick();
                };
            }

            _btnSkip = view.FindViewById<Button>(Resource.Id.btnSkip);
            // The Skip button is shown only when the constructor allowed skipping.
            _btnSkip.Visibility = _canBeSkipped ? ViewStates.Visible : ViewStates.Gone;

            _btnSkip.Click += (sender, args) =>
            {
                // Skipping reports failure with no registration, leaving the caller to decide what
                // comes next.
                _callbackAction?.Invoke(false, null, this);
            };

            _imgCard = view.FindViewById<ImageView>(Resource.Id.imgCard);

            Bitmap cardIconBitmap = AppStyle.ImageOfCardIcon(new RectF(0, 0, 25, 25), ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.placeHolderColor));
            _imgCard.SetImageBitmap(cardIconBitmap);

            _txtCardNumber = view.FindViewById<EditText>(Resource.Id.txtCardNumber);

            _txtCardNumber.TextChanged += (sender, args) =>
            {
                // More characters removed than added means the change was a deletion.
                if (args.BeforeCount > args.AfterCount)
                {
                    IInputFilter[] filters = _txtCardNumber.GetFilters();

                    IInputFilter[] newFilters = new IInputFilter[] { };

                    if (filters != null)
                    {
                        foreach (IInputFilter filter in filters)
                        {
                            if (filter.GetType() != typeof(InputFilterLengthFilter))
                                newFilters.Append(filter);
                        }
                    }

                    if (newFilters.Length > 0)
                        _txtCardNumber.SetFilters(newFilters);
                }

                string cardNumber = args.Text.ToString();

                // The validator returns the formatted text, the detected type, whether the number
                // is valid and whether it reformatted the input, together with the flag for types
                // the gateway does not accept.
                ValidationManager.Instance.ValidateCardNumber(cardNumber, _paymentGateway?.AcceptedCardTypes, out string cardType, out string validatedString, out int maxLength, out bool isValid, out bool isModified, out string message, out bool isCardNumberUnSupported);
                if (isCardNumberUnSupported)
                {
                    // Names the detected type in the alert when one was found, otherwise uses the
                    // generic unsupported-card text.
                    var alertBoxMessage = !string.IsNullOrWhiteSpace(cardType) ? string.Format(Resources.GetString(Resource.String.type_cards_are_not_supported), cardType) : Resources.GetString(Resource.String.card_is_not_supported);
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_card_type), alertBoxMessage, Activity, false, null);
                    _cardNumber = string.Empty;
                    _txtCardNumber.SetSelection(_cardNumber.Length);
                    EnableButton(false);
                }
                else
                    if (isModified)
                {
                    // Caps the field at the length of the formatted number, so extra digits cannot
                    // be typed past a complete card.
                    _txtCardNumber.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(validatedString.Length) });

                    if (isValid)
                    {
                        // BeforeCount of 0 means pure insertion; the formatted text is only
                        // written back then, so deletions are not reformatted under the cursor.
                        if (args.BeforeCount == 0)
                        {
                            _cardNumber = validatedString;
                            _txtCardNumber.Text = _cardNumber;
                        }

                        // A complete, valid number moves focus on to the expiry field.
                        _txtCardExpiry.RequestFocus();

                        EnableButton();
                    }
                    else
                    {
                        if (validatedString.Length > 0)
                        {
                            // Drops the last typed character of a bad number, and never keeps more
                            // than 18 characters; for example a 20-character string is cut to its
                            // first 18, and a 10-character one to 9.
                            string resultString = validatedString.Length >= 19
                                ? validatedString.Substring(0, 18)
                                : validatedString.Substring(0, validatedString.Length - 1);
                            _txtCardNumber.Text = resultString;
                            _txtCardNumber.SetSelection(_txtCardNumber.Text.Length);
                            _cardNumber = resultString;
                        }

                        EnableButton(false);
                    }
                }
                else
                    if (!String.Equals(cardNumber, validatedString, StringComparison.Ordinal))
                {
                    _cardNumber = validatedString;
                    _txtCardNumber.Text = _cardNumber;
                    _txtCardNumber.SetSelection(_txtCardNumber.Text.Length);
                    EnableButton(false);
                }
            };

            _txtCardExpiry = view.FindViewById<EditText>(Resource.Id.txtCardExpiry);
            // Seven characters is the room for an expiry shaped like "07 / 27".
            _txtCardExpiry.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(7) });

            _txtCardExpiry.TextChanged += (sender, args) =>
            {
                var expiryUsrInput = args.Text.ToString();

                // A typed slash becomes " /", and the change raises this handler again with the
                // new text; input that already holds " /" goes to the validator.
                if (expiryUsrInput.Contains("/") && !expiryUsrInput.Contains(" /"))
                    _txtCardExpiry.Text = _txtCardExpiry.Text.Replace("/", " /");
                else
                {
                    // The validator yields the formatted expiry and whether it reformatted the
                    // input and whether the date is valid; the two other outputs are not used
                    // here.
                    ValidationManager.Instance.ValidateCardExpiry(expiryUsrInput, out string validatedString, out _, out _, out bool isModified, out bool isValid);
                    if (isValid)
                    {
                        if (isModified)
                        {
                            // As with the card number, the formatted value is only written back on
                            // pure insertion.
                            if (args.BeforeCount == 0)
                            {
                                _expiryDate = validatedString;
                                _txtCardExpiry.Text = _expiryDate;
                            }

                            // A complete, valid expiry moves focus on to the CVV field.
                            _txtCVV.RequestFocus();

                            EnableButton();
                        }
                        else
                        {
                            // Valid but not reformatted: the last character is dropped and Save is
                            // disabled.
                            _expiryDate = validatedString.Substring(0, validatedString.Length - 1);
                            _txtCardExpiry.Text = _expiryDate;
                            _txtCardExpiry.SetSelection(_expiryDate.Length);
                            EnableButton(false);
                        }
                    }
                    else
                        if (!isModified)
                    {
                        // Invalid and not reformatted: the last character is removed again, so the
                        // field does not keep a bad entry.
                        if (validatedString.Length > 0)
                        {
                            _expiryDate = validatedString.Substring(0, validatedString.Length - 1);
                            _txtCardExpiry.Text = _expiryDate;
                            _txtCardExpiry.SetSelection(_expiryDate.Length);
                        }

                        EnableButton(false);
                    }
                    else
                        if (!String.Equals(expiryUsrInput, validatedString, StringComparison.Ordinal))
                    {
                        _expiryDate = validatedString;
                        _txtCardExpiry.Text = _expiryDate;
                        _txtCardExpiry.SetSelection(_expiryDate.Length);
                        EnableButton(false);
                    }
                }
            };

            _txtCVV = view.FindViewById<EditText>(Resource.Id.txtCVV);

            _txtCVV.TextChanged += (sender, args) =>
            {
                // The CVV length limit depends on the card number, which is passed in its
                // displayed form, spaces included.
                bool isValid = ValidationManager.Instance.IsValidCVV(args.Text.ToString(), _txtCardNumber.Text, out int maxLength);

                IInputFilter[] filters = _txtCardNumber.GetFilters();

                IInputFilter[] newFilters = new IInputFilter[] { new InputFilterLengthFilter(maxLength) };

                if (filters != null)
                {
                    foreach (IInputFilter filter in filters)
                    {
                        if (filter.GetType() != typeof(InputFilterLengthFilter))
                            newFilters.Append(filter);
                    }
                }

                if (newFilters.Length > 0)
                    _txtCVV.SetFilters(newFilters);

                if (isValid)
                {
                    // A valid CVV moves focus on to the holder name field.
                    _txtCardHolderName.RequestFocus();
                    EnableButton();
                }
                else
                    EnableButton(false);
            };

            _txtCardHolderName = view.FindViewById<EditText>(Resource.Id.txtCardHolderName);

            _txtCardHolderName.TextChanged += (sender, args) =>
            {
                // Each edit re-runs the full field check; with the default argument EnableButton
                // evaluates the fields rather than just enabling.
                EnableButton();

            };

            _txtCardProfileName = view.FindViewById<EditText>(Resource.Id.txtCardProfileName);

            _txtCardProfileName.TextChanged += (sender, args) =>
            {
                EnableButton();
            };

            // An editor action on the last field saves as if Save were pressed, but with
            // buttonPressed false, so the disabled-button early return in SaveCard does not apply.
            _txtCardProfileName.EditorAction += (sender, args) =>
            {
                SaveCard(false);
            };

            _llScanCard = view.FindViewById<LinearLayout>(Resource.Id.llScanCard);
            // The scan entry only appears when the device reports a camera feature.
            _llScanCard.Visibility = IsCameraAvailable() ? ViewStates.Visible : ViewStates.Gone;
            _llScanCard.Click += (sender, args) =>
            {
                StartCardScannerActivity();
            };

            _imgScanCard = view.FindViewById<ImageView>(Resource.Id.imgScanCard);

            Bitmap cameraIconBitmap = AppStyle.ImageOfCameraIcon(new RectF(0, 0, 30, 30), ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.scanYourCardIconColor));
            _imgScanCard.SetImageBitmap(cameraIconBitmap);

            _llGatewayCard = view.FindViewById<LinearLayout>(Resource.Id.llGatewayCard);
            // Gateway card entry is shown only when the gateway service exists and reports it
            // enabled; null anywhere in the chain hides it.
            _llGatewayCard.Visibility = _paymentGateway?.GatewayService?.GatewayCardEnabled == true ? ViewStates.Visible : ViewStates.Gone;

            _btnGatewayCard = view.FindViewById<TextView>(Resource.Id.btnGatewayCard);

            if (_paymentGateway?.GatewayService?.GatewayCardEnabled == true)
                _btnGatewayCard.Text = string.Format(Resources.GetString(Resource.String.enter_gateway_card_details), _paymentGateway?.GatewayService?.GatewayCardName);

            _btnSave = view.FindViewById<Button>(Resource.Id.btnSave);

            // With address checking on, Save leads to the address screen, so the caption reads
            // "next".
            if (_paymentGateway?.AVSEnabled == true)
                _btnSave.Text = Resources.GetString(Resource.String.next);

            if (_showChangeDefaultPaymentMethodToCard)
            {
                RelativeLayout rlAddAsDefMethod = view.FindViewById<RelativeLayout>(Resource.Id.rlAddAsPaymentMethod);
                rlAddAsDefMethod.Visibility = ViewStates.Visible;

                _chkAddCardAsPaymentMethod = view.FindViewById<CheckBox>(Resource.Id.chkAddCardAsPaymentMethod);
                // Starts checked, so card becomes the default payment method unless the user opts
                // out; when this block is skipped the checkbox field stays null and counts as
                // unchecked later.
                _chkAddCardAsPaymentMethod.Checked = true;
                _chkAddCardAsPaymentMethod.Click += (sender, args) =>
                {
                };
            }

            // The button path runs full validation, because EnableButton only checks expiry, CVV,
            // name and profile name and does not recheck the card number.
            _btnSave.Click += (sender, args) =>
            {
                SaveCard(true);
            };

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // Sets the initial Save state from whatever the fields hold, which leaves it disabled
            // on an empty form.
            EnableButton();
            return view;
        }

        #region Private Methods

        /// <summary>
        /// Returns an empty string when the card number is acceptable, otherwise the alert text for
        /// the first problem found.
        /// </summary>
        string CardValidationError()
        {
            // Whitespace is stripped before validating, so "4111 1111" is checked as "41111111"; a
            // blank field becomes null.
            var strCardNumber = !string.IsNullOrWhiteSpace(_txtCardNumber.Text) ? new string(_txtCardNumber.Text.Where(c => !char.IsWhiteSpace(c)).ToArray()) : null;

            ValidationManager.Instance.ValidateCardNumber(strCardNumber, _paymentGateway?.AcceptedCardTypes, out string cardType, out string validatedString, out int maxLength, out bool isValid, out bool isModified, out string message, out bool isCardNumberUnSupported);
            if (!isCardNumberUnSupported)
            {
                // Only a number the validator both reformatted and accepted counts as good; an
                // unmodified result is treated as invalid.
                if (!isModified)
                    return Resources.GetString(Resource.String.invalid_card_number);
                else
                    if (!isValid)
                    return Resources.GetString(Resource.String.invalid_card_number);
                else
                    return string.Empty;
            }
            else
            {
                // Unsupported cards are named by type when the validator found one.
                if (string.IsNullOrWhiteSpace(cardType))
                    return Resources.GetString(Resource.String.card_is_not_supported);
                else
                    return string.Format(Resources.GetString(Resource.String.type_cards_are_not_supported), cardType);
            }
        }

        /// <summary>
        /// Runs the complete save-time validation and returns the first failure message in the
        /// order card number, expiry, CVV, holder name; an empty string means all passed.
        /// </summary>
        string ValidationFailedMessage()
        {
            string cardNumber = !string.IsNullOrWhiteSpace(_txtCardNumber.Text) ? new string(_txtCardNumber.Text.Where(c => !char.IsWhiteSpace(c)).ToArray()) : null;

            // Side effect: _card gets the number, CVV, expiry and holder name, which SaveCard
            // later sends to the gateway.
            _card.CardNumber = cardNumber;
            _card.Cvv = _txtCVV.Text;

            // Splits on the full " / " formatting, so "07 / 27" yields month "07" and year "27".
            string[] separator = { " / " };
            string expiryMonth = string.Empty;
            string expiryYear = string.Empty;
            string[] splittedDateString = _txtCardExpiry.Text?.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            if (splittedDateString != null && splittedDateString.Length > 0)
                expiryMonth = splittedDateString[0];

            if (splittedDateString != null && splittedDateString.Length > 1)
                expiryYear = splittedDateString[1];

            // Month and year are only parsed when present, so an empty expiry leaves the earlier
            // values in _card.
            if (!string.IsNullOrWhiteSpace(expiryMonth))
                _card.ExpiryMonth = Convert.ToInt32(expiryMonth);

            if (!string.IsNullOrWhiteSpace(expiryYear))
                _card.ExpiryYear = Convert.ToInt32(expiryYear);

            _card.CardholderName = _txtCardHolderName.Text;

            // The card number check runs first, so its message is returned before the other fields
            // are checked.
            string cardValidationError = CardValidationError();

            if (!string.IsNullOrWhiteSpace(cardValidationError))
            {
                return cardValidationError;
            }
            else
                if (!ValidationManager.Instance.IsValidExpiry(expiryMonth, expiryYear))
            {
                return Resources.GetString(Resource.String.invalid_card_expiry);
            }
            else
                    if (!ValidationManager.Instance.IsValidCVV(_txtCVV.Text, _txtCardNumber.Text, out _))
            {
                return Resources.GetString(Resource.String.invalid_card_cvv);
            }
            else
                        if (!ValidationManager.Instance.IsValidFullName(_txtCardHolderName.Text))
            {
                return Resources.GetString(Resource.String.invalid_card_holder_name);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Drives the whole save: validation, duplicate check, optional address step, gateway
        /// tokenising, local storage, default updates and the final callback. buttonPressed marks a
        /// tap on Save; performValidation is false only on the second pass after the address
        /// screen.
        /// </summary>
        void SaveCard(bool buttonPressed, bool performValidation = true)
        {
            // The check and the disable happen under one lock, so only one tap can get past this
            // point until the button is enabled again.
            lock (_addCardLock)
            {
                if (!_btnSave.Enabled && buttonPressed)
                    return;

                _btnSave.Enabled = false;
            }

            // Closes the soft keyboard before any alert or next screen is shown.
            InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            global::Android.OS.IBinder windowToken = View.RootView.WindowToken;
            Activity?.CurrentFocus?.ClearFocus();
            inputMethodManager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);

            if (performValidation)
            {
                // On failure the button is enabled again so the user can correct the fields and
                // retry.
                string validationFailedMessage = ValidationFailedMessage();
                if (!string.IsNullOrWhiteSpace(validationFailedMessage))
                {
                    lock (_addCardLock)
                    {
                        _btnSave.Enabled = true;
                    }

                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_card_details), validationFailedMessage, Activity, false, null);
                    return;
                }
            }

            // The duplicate-name check also runs on the second pass after the address screen,
            // because it sits outside the validation branch.
            bool cardOk = _checkDuplicateNameFunc(_txtCardProfileName.Text);

            if (!cardOk)
            {
                _btnSave.Enabled = true;
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_card_details), Resources.GetString(Resource.String.card_profile_already_exists), Activity, false, null);
                return;
            }

            // First pass with address checking on: show the address screen and stop; the rest of
            // this method runs again once an address is returned.
            if (_paymentGateway.AVSEnabled && _addressDetails == null)
            {
                AVSAddressDetails savedAddress = null;

                // Pre-fills the address form from the saved home favourite when there is one,
                // otherwise the form starts empty.
                if (GlobalBookerModel.Instance.HomeFavorite != null)
                {
                    FavoriteLocation address = GlobalBookerModel.Instance.HomeFavorite?.Clone() as FavoriteLocation;
                    savedAddress = new AVSAddressDetails
                    {
                        Unit = address?.Address?.Unit?.Clone() as string,
                        Number = address?.Address?.Number?.Clone() as string,
                        Street = address?.Address?.StreetName?.Clone() as string,
                        Suburb = address?.Address?.Locality1?.Clone() as string,
                        State = address?.Address?.AdminLevel1?.Clone() as string,
                        PostCode = address?.Address?.PostCode?.Clone() as string,
                        Country = address?.Address?.Country?.Clone() as string
                    };
                }

                // The callback closes the address screen, stores a copy of the entered address and
                // starts AddCard on a background task, which returns to the UI thread for the
                // second SaveCard call.
                FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new CreditCardAVSFragment(savedAddress, (addressDetails, creditCardAVSFragment) =>
                {
                    FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, creditCardAVSFragment, true, true);
                    _btnSave.Enabled = true;
                    System.Threading.Thread.Sleep(RcLastCameraPermissionCheck);
                    _addressDetails = addressDetails?.Clone() as AVSAddressDetails;
                    Task.Factory.StartNew(AddCard);
                }), false, null, false);

                return;
            }

            // Card data is handed to the gateway as a dynamic object; the property names set here
            // are the ones read back below.
            dynamic cardDetails = new System.Dynamic.ExpandoObject();

            cardDetails.CardType = _card?.CardType?.GetDisplayName("en-US");
            cardDetails.CardNumber = _card?.CardNumber?.Clone() as string;
            cardDetails.CardholderName = _txtCardHolderName.Text;
            // "D2" pads to two digits, so month 3 becomes "03".
            cardDetails.ExpriryMonth = _card?.ExpiryMonth.ToString("D2");
            cardDetails.ExpiryYear = _card?.ExpiryYear.ToString("D2");
            cardDetails.CVV = _card?.Cvv;

            // The progress bar is shown on the UI thread while the gateway call runs.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Visible;
            });

            // The address is only sent when address checking is enabled; the callback receives the
            // gateway token.
            _paymentGateway.GatewayService.AddCard((object)cardDetails, _paymentGateway?.AVSEnabled == true ? _addressDetails : null, token =>
            {
                // A blank token means registration failed: the button is enabled again, the
                // progress bar hidden and an alert shown.
                if (string.IsNullOrWhiteSpace(token))
                {
                    _btnSave.Enabled = true;
                    Activity?.RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Gone;
                        MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.card_registration_failed), string.Empty, Activity, false, null);
                    });

                    return;
                }

                GlobalBookerModel model = GlobalBookerModel.Instance;

                // The stored registration keeps only the gateway token and provider details, not
                // the card number.
                CreditCardRegistration cardRegistration = new CreditCardRegistration
                {
                    CardName = _txtCardProfileName.Text,
                    RegisteredCreditCardIdentifier = token?.Clone() as string,
                    ProviderIdentifier = _paymentGateway.Identifier?.Clone() as string,
                    ProviderGlobalIdentifier = _paymentGateway.GlobalIdentifier?.Clone() as string,
                    ProviderName = _paymentGateway.Name?.Clone() as string,
                    IsDefault = _addAsDefault,
                    IsHome = _isHomeGateway
                };

                // Local details keep the type, encrypted expiry and an encrypted masked number
                // made of the first four characters, four asterisks and the last five;
                // "4111111111111111" becomes "4111****11111" before encryption.
                CreditCardDetails creditCardDetails = new CreditCardDetails()
                {
                    CardType = cardDetails.CardType,
                    KeyVersion = _paymentGateway.EncryptionLogic.KeyVersion + 1,
                    EncryptedExpiryMonth = _paymentGateway.EncryptionLogic.Encrypt(cardDetails.ExpriryMonth),
                    EncryptedExpiryYear = _paymentGateway.EncryptionLogic.Encrypt(cardDetails.ExpiryYear),
                    MaskedCardNumber = _paymentGateway.EncryptionLogic.Encrypt($"{cardDetails.CardNumber.Substring(0, 4)}****{cardDetails.CardNumber.Substring(cardDetails.CardNumber.Length - 5)}"),
                };

                // The model stores the card; a non-blank error message reports failure and stops,
                // otherwise the defaults step follows on the UI thread.
                model.AddCard(cardRegistration, creditCardDetails, _isHomeGateway, (list, errorMessage) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                        {
                            _btnSave.Enabled = true;
                            _progressBar.Visibility = ViewStates.Gone;
                            MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.card_registration_failed), errorMessage, Activity, false, null);
                            return;
                        }

                        // Works on a copy of the defaults, so the shared model only changes
                        // through ChangeDefaults.
                        CustomerBookingDefaults customerDefaults = _isHomeGateway ? GlobalBookerModel.Instance.HomeBookingDefaults?.Clone() as CustomerBookingDefaults : GlobalBookerModel.Instance.RoamingBookingDefaults?.Clone() as CustomerBookingDefaults;
                        var serviceDetail = _isHomeGateway ? model.HomeServiceDetails : model.RoamingServiceDetails;
                        AccountDetails accountDetails = null;

                        // Account details are passed to ChangeDefaults only for the home gateway;
                        // roaming passes null.
                        if (_isHomeGateway)
                        {
                            accountDetails = GlobalBookerModel.Instance.AccountDetails;
                        }
                        var updateCustomerDetails = false;

                        // The default payment method changes only when the checkbox exists, is
                        // checked and there are defaults to change.
                        if (_chkAddCardAsPaymentMethod?.Checked == true && customerDefaults != null)
                        {
                            customerDefaults.PaymentMethod = BookingPaymentMethod.Card;
                            updateCustomerDetails = true;
                        }

                        if (updateCustomerDetails)
                        {
                            // A tip dialog is offered only when no default tip is set and the
                            // service shows tips and has at least one.
                            if (string.IsNullOrWhiteSpace(customerDefaults?.TipID) && serviceDetail != null
                                && serviceDetail.ServiceSettings?.ShowTipOption == true
                                && serviceDetail?.Tips?.Count > 0)
                            {
                                // Choosing a tip stores it in the same defaults update; dismissing
                                // without a choice still saves the payment method change.
                                new DefaultTipSelectionDialogFragment(info =>
                                {
                                    if (info != null)
                                    {
                                        updateCustomerDetails = true;
                                        customerDefaults.TipID = info.Identifier;
                                        GlobalBookerModel.Instance.ChangeDefaults(customerDefaults, accountDetails?.Clone() as AccountDetails, _isHomeGateway, message =>
                                        {
                                            Activity?.RunOnUiThread(() =>
                                            {
                                                _btnSave.Enabled = true;
                                                _progressBar.Visibility = ViewStates.Gone;

                                                // Finds the just-stored card in the home or roaming
                                                // list by exact, ordinal name match; this may be
                                                // null if no name matches.
                                                CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                                    ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                                    : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                                _callbackAction?.Invoke(true, tmpCardRegistration, this);
                                            });
                                        });
                                    }
                                    else
                                    {
                                        GlobalBookerModel.Instance.ChangeDefaults(customerDefaults, accountDetails?.Clone() as AccountDetails, _isHomeGateway, message =>
                                        {
                                            Activity?.RunOnUiThread(() =>
                                            {
                                                _btnSave.Enabled = true;
                                                _progressBar.Visibility = ViewStates.Gone;

                                                CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                                   ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                                   : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                                _callbackAction?.Invoke(true, tmpCardRegistration, this);
                                            });
                                        });
                                    }
                                }).Show(FragmentManager, "Default Tip Dialog");
                            }
                            else
                            {
                                // No tip question here: save the payment method change and report
                                // success once the defaults call returns.
                                GlobalBookerModel.Instance.ChangeDefaults(customerDefaults, accountDetails?.Clone() as AccountDetails, _isHomeGateway, message =>
                                {
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        _btnSave.Enabled = true;
                                        _progressBar.Visibility = ViewStates.Gone;
                                        CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                            ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                            : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                        _callbackAction?.Invoke(true, tmpCardRegistration, this);
                                    });
                                });
                            }
                        }
                        else
                        {
                            // Same tip condition as above, but here defaults are only saved if the
                            // user picks a tip.
                            if (string.IsNullOrWhiteSpace(customerDefaults?.TipID) && serviceDetail != null
                                                && serviceDetail.ServiceSettings?.ShowTipOption == true
                                                && serviceDetail?.Tips?.Count > 0)
                            {
                                new DefaultTipSelectionDialogFragment(info =>
                                {
                                    if (info != null)
                                    {
                                        updateCustomerDetails = true;
                                        customerDefaults.TipID = info.Identifier;
                                        GlobalBookerModel.Instance.ChangeDefaults(customerDefaults, accountDetails?.Clone() as AccountDetails, _isHomeGateway, message =>
                                        {
                                            Activity?.RunOnUiThread(() =>
                                            {
                                                _btnSave.Enabled = true;
                                                _progressBar.Visibility = ViewStates.Gone;

                                                CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                                    ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                                    : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                                _callbackAction?.Invoke(true, tmpCardRegistration, this);
                                            });
                                        });
                                    }
                                    else
                                    {
                                        // No tip chosen and nothing else changed, so no defaults
                                        // call is made and success is reported at once.
                                        _btnSave.Enabled = true;
                                        _progressBar.Visibility = ViewStates.Gone;

                                        CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                            ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                            : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                        _callbackAction?.Invoke(true, tmpCardRegistration, this);
                                    }
                                }).Show(FragmentManager, "Default Tip Dialog");
                            }
                            else
                            {
                                // Nothing to update: success is reported directly with the stored
                                // card.
                                _btnSave.Enabled = true;
                                _progressBar.Visibility = ViewStates.Gone;
                                CreditCardRegistration tmpCardRegistration = _isHomeGateway
                                    ? model.RegisteredCards?.HomeCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0)
                                    : model.RegisteredCards?.RoamingCards?.FirstOrDefault(card => string.CompareOrdinal(card.CardName, cardRegistration.CardName) == 0);

                                _callbackAction?.Invoke(true, tmpCardRegistration, this);
                            }
                        }
                    });
                });
            });
        }

        /// <summary>
        /// Runs off the UI thread after the address screen; it only continues when an address was
        /// stored, and then re-enters SaveCard on the UI thread without validation.
        /// </summary>
        void AddCard()
        {
            if (_addressDetails != null)
                Activity?.RunOnUiThread(() =>
                {
                    SaveCard(false, false);
                });
        }

        /// <summary>
        /// Reads the scanner result from any returned intent, whatever the request or result code.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (data != null)
            {
                CreditCard scanResult = data.GetParcelableExtra("io.card.payment.scanResult").JavaCast<CreditCard>();

                // Clearing and then appending makes the change arrive at the text handlers as an
                // insertion with BeforeCount 0, so the scanned values get formatted.
                _txtCardNumber.Text = "";
                _txtCardNumber.Append(scanResult.CardNumber);
                _txtCardExpiry.Text = "";

                if (scanResult.IsExpiryValid)
                    _txtCardExpiry.Append(scanResult.ExpiryMonth.ToString("00") + " / " + scanResult.ExpiryYear.ToString("0000").Substring(2));

                _txtCVV.Text = "";
                _txtCVV.Append(scanResult.Cvv);
            }
        }

        /// <summary>
        /// Opens the scanner when camera permission is granted, otherwise asks for it; useFallback
        /// is passed to the scanner as its no-camera option.
        /// </summary>
        void StartCardScannerActivity(bool useFallback = false)
        {
            if (Activity?.CheckSelfPermission(Manifest.Permission.Camera) == Permission.Granted)
            {
                Intent scanIntent = new global::Android.Content.Intent(Activity, typeof(CardIOActivity));

                // The scanner must capture expiry and CVV but not a postal code.
                scanIntent.PutExtra("io.card.payment.requireExpiry", true);
                scanIntent.PutExtra("io.card.payment.requireCVV", true);
                scanIntent.PutExtra("io.card.payment.requirePostalCode", false);
                scanIntent.PutExtra("io.card.payment.useCardIOLogo", false);
                scanIntent.PutExtra("io.card.payment.noCamera", useFallback);
                scanIntent.PutExtra("io.card.payment.keepApplicationTheme", false);
                scanIntent.PutExtra("io.card.payment.intentSenderIsPayPal", false);

                StartActivityForResult(scanIntent, MyScanRequestCode);
            }
            else
            {
                // The permission request starts on a background task; the snackbar branch switches
                // back to the UI thread itself.
                Task.Factory.StartNew(RequestCameraPermission);
            }
        }

        /// <summary>
        /// Asks for the camera permission, first showing an explanatory snackbar when the platform
        /// reports a rationale should be shown.
        /// </summary>
        void RequestCameraPermission()
        {
            //security permission not granted, request for the corresponding permission
            //if the user denied in the past and select do not ask again then show rational dialog
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity,
                        Manifest.Permission.Camera))
            {
                Activity?.RunOnUiThread(() =>
                 {
                     Snackbar enableCameraPermissionSnackbar = Snackbar.Make(_rootLayout, Resource.String.enable_camera_permission, Snackbar.LengthIndefinite);
                     enableCameraPermissionSnackbar.SetAction(Resource.String.ok, (Android.Views.View view) =>
                     {
                         // The request is only made after the user taps OK on the snackbar.
                         RequestPermissions(new string[] { Manifest.Permission.Camera }, RcLastCameraPermissionCheck);
                     });
                     enableCameraPermissionSnackbar.Show();
                 });
            }
            else
            {
                RequestPermissions(new string[] { Manifest.Permission.Camera }, RcLastCameraPermissionCheck);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Other request codes are passed straight to the base handler.
            if (requestCode == RcLastCameraPermissionCheck)
            {
                // grantResults presents permission grant results (in this case only one (index 0) is checked)
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    // On a grant the scanner starts again with the camera.
                    if (requestCode == RcLastCameraPermissionCheck)
                        StartCardScannerActivity();
                }
                else
                {
                    // A denial only shows an unable-to-scan notice, whose OK just closes it.
                    Snackbar unableToScanSnackbar = Snackbar.Make(_rootLayout, Resource.String.unable_to_scan, Snackbar.LengthIndefinite);
                    unableToScanSnackbar.SetAction(Resource.String.ok, (Android.Views.View view) => { });
                    unableToScanSnackbar.Show();
                }
            }

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Called with false to disable outright; with true it enables only when expiry, CVV,
        /// holder name and profile name all pass.
        /// </summary>
        void EnableButton(bool enable = true)
        {
            if (enable)
            {
                var strCardNumber = !string.IsNullOrWhiteSpace(_txtCardNumber.Text) ? new string(_txtCardNumber.Text.Where(c => !char.IsWhiteSpace(c)).ToArray()) : null;

                // Refills _card on each check, so it matches the latest field values.
                _card.CardNumber = strCardNumber;
                _card.Cvv = _txtCVV.Text;

                // Splits on a bare slash and trims, so "07 / 27" and "07/27" both give "07" and
                // "27".
                string[] separator = { "/" };
                string expiryMonth = string.Empty;
                string expiryYear = string.Empty;
                string[] splittedDateString = _txtCardExpiry.Text?.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (splittedDateString != null && splittedDateString.Length > 0)
                    expiryMonth = splittedDateString[0].Trim();

                if (splittedDateString != null && splittedDateString.Length > 1)
                    expiryYear = splittedDateString[1].Trim();

                if (!string.IsNullOrWhiteSpace(expiryMonth))
                    _card.ExpiryMonth = Convert.ToInt32(expiryMonth);

                if (!string.IsNullOrWhiteSpace(expiryYear))
                    _card.ExpiryYear = Convert.ToInt32(expiryYear);

                _card.CardholderName = _txtCardHolderName.Text;

                if (!ValidationManager.Instance.IsValidExpiry(expiryMonth, expiryYear))
                {
                    enable = false;
                }
                else if (!ValidationManager.Instance.IsValidCVV(_txtCVV.Text, _txtCardNumber.Text, out _))
                {
                    enable = false;
                }
                else if (!ValidationManager.Instance.IsValidFullName(_txtCardHolderName.Text))
                {
                    enable = false;
                }
                else if (string.IsNullOrWhiteSpace(_txtCardProfileName.Text) || _txtCardProfileName.Text.Trim().Length <= 0)
                {
                    enable = false;
                }
            }

            _btnSave.Enabled = enable;
        }

        #endregion

        #region IBackButton Implementation

        /// <summary>
        /// Skippable screens go back through the Skip button, which reports a skip to the caller;
        /// otherwise this fragment is simply removed.
        /// </summary>
        public void OnBackButtonClick()
        {
            if (_canBeSkipped)
            {
                _btnSkip.PerformClick();
                return;
            }
            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, this, true, true);
        }

        /// <summary>
        /// False when the fragment has no activity, as well as when the device reports no camera.
        /// </summary>
        bool IsCameraAvailable()
        {
            return Activity?.PackageManager.HasSystemFeature(PackageManager.FeatureCamera) == true;
        }
        #endregion
    }
}
