/*
 * Runs a settings screen that edits clones of the home and roaming booking defaults, the account
 * details and the customer notification settings held by the GlobalBookerModel singleton, so
 * nothing in the model changes until Save succeeds. Row clicks in three RecyclerView lists open
 * pickers, dialogs or child fragments, and their callbacks write into those clones and then
 * refresh the matching adapter. Save looks at which panel and which list are visible to choose
 * what to send to the model. On success it replaces the edited clone with a fresh one.
 * ShowBookingSettings rebuilds the home or roaming row list from the host configuration and
 * service details, and the public helpers read the current clones to resolve fleet, car type, tip,
 * payment method and label text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Managers;
using static Android.Widget.TextView;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Fragments.DialogFragments;

namespace NordeRo.GlobalBooker.Fragments
{
    public class SettingsFragment : Android.Support.V4.App.Fragment
    {
        #region private variables

        private RelativeLayout _rootLayout = null;
        /// <summary>
        /// The Selected flags on the two tab labels mark the active tab, and the two tab buttons
        /// flip them between booking and notifications.
        /// </summary>
        private TextView _lblTitle = null, _lblBooking = null, _lblNotification = null;
        private Button _btnSave = null;
        /// <summary>
        /// Save uses the visibility of _llBookingSettings to choose between a booking-defaults save
        /// and a notification-settings save.
        /// </summary>
        private LinearLayout _llBookingSettings = null, _llNotificationSettings = null;

        /// <summary>
        /// Its radio group switches between the home and roaming lists only when roaming is
        /// enabled; otherwise the bar is hidden and the home list stays in place.
        /// </summary>
        private HomeRoamingScopeBar _settings_type;

        private RecyclerView _rvHomeSettings = null;
        /// <summary>
        /// The adapter keeps this same list instance, so ShowBookingSettings can clear and refill
        /// it and then call NotifyDataSetChanged without building a new adapter.
        /// </summary>
        private List<SettingType> _homeSettingsType;
        private SettingsListAdapter _homeSettingsAdapter;

        private RecyclerView _rvRoamingSettings = null;
        private List<SettingType> _roamingSettingsType;
        private SettingsListAdapter _roamingSettingsAdapter;

        private RecyclerView _rvNotificationSettings = null;
        /// <summary>
        /// BindNotificationTypes fills it once, and the order it adds items in is the order the
        /// rows appear in.
        /// </summary>
        private List<NotificationSettingsType> _notificationSettingsType;
        private NotificationSettingsListAdapter _notificationSettingsAdapter;

        private LinearLayout _btnBookingSettings = null, _btnNotificationSettings = null;

        /// <summary>
        /// These are working copies, not the model's objects: the pickers write into them, and they
        /// are null when the model had no defaults at the time they were cloned.
        /// </summary>
        private CustomerBookingDefaults _homeBookingDefaults = null, _roamingBookingDefaults = null;
        /// <summary>
        /// Sent together with the home defaults on Save; AccountFragment's callback replaces it,
        /// and so does the model's AccountDetailsChanged event.
        /// </summary>
        private AccountDetails _accountDetails = null;
        private ProgressBar _progressBar = null;
        /// <summary>
        /// Cloned in BindNotificationTypes and toggled in place by the notification adapter's
        /// callback; it stays null when the model has no customer or no settings.
        /// </summary>
        private CustomerSettings _customerSettings = null;
        #endregion

        #region Override Methods

        /// <summary>
        /// The clones are taken first and the views wired next, and ShowBookingSettings(true) runs
        /// last, because it needs the RecyclerViews, the adapters and the row lists to exist.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The null-conditional Clone leaves each field null when the model holds no value,
            // instead of throwing.
            _accountDetails = GlobalBookerModel.Instance.AccountDetails?.Clone() as AccountDetails;
            _homeBookingDefaults = GlobalBookerModel.Instance.HomeBookingDefaults?.Clone() as CustomerBookingDefaults;
            _roamingBookingDefaults = GlobalBookerModel.Instance.RoamingBookingDefaults?.Clone() as CustomerBookingDefaults;
            View view = inflater.Inflate(Resource.Layout.SettingsFragment, null);

            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            Android.Support.V7.Widget.Toolbar toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }

            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);

            var actionBar = ((AppCompatActivity)Activity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);

            // Draws the menu icon into a 75 by 75 bitmap, tinted with the colour parsed from the
            // menuIconColor string resource, and uses it as the up indicator.
            Bitmap bitmap = AppStyle.ImageOfHomeMenuIcon(new RectF(0, 0, 75, 75),Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
            actionBar.SetHomeAsUpIndicator(new BitmapDrawable(Resources, bitmap));

            _lblTitle = view.FindViewById<TextView>(Resource.Id.lblTitle);
            _lblBooking = view.FindViewById<TextView>(Resource.Id.lblBooking);
            _lblNotification = view.FindViewById<TextView>(Resource.Id.lblNotification);

            // The booking tab starts selected, which matches the home list that
            // ShowBookingSettings(true) shows at the end of this method.
            _lblBooking.Selected = true;

            _btnSave = view.FindViewById<Button>(Resource.Id.btnSave);
            // With the booking panel visible, the visible list decides between the home save and
            // the roaming save, and if neither list were visible nothing would be sent. With the
            // booking panel hidden, the notification settings are saved instead.
            _btnSave.Click += (sender, args) => 
            {
                if (_llBookingSettings.Visibility == ViewStates.Visible)
                {
                    if (_rvHomeSettings.Visibility == ViewStates.Visible) 
                    {
                        // The progress bar is changed through RunOnUiThread, and Activity?. skips
                        // the change when the fragment is no longer attached.
                        Activity?.RunOnUiThread(() => 
                        {
                            _progressBar.Visibility = ViewStates.Visible;
                        });

                        // The home save passes the edited account details and true; the callback
                        // treats a null or whitespace errorMessage as success and posts its UI
                        // work back through RunOnUiThread.
                        GlobalBookerModel.Instance.ChangeDefaults(_homeBookingDefaults, _accountDetails, true, (string errorMessage) => 
                        {
                            Activity?.RunOnUiThread(() => 
                            {
                                _progressBar.Visibility = ViewStates.Gone;

                                if (string.IsNullOrWhiteSpace(errorMessage))
                                {
                                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.booking_settings), Resources.GetString(Resource.String.settings_change_success), this.Activity, false, null);
                                    // After success the field gets a fresh clone of the model's
                                    // instance, so later edits stay local until the next save.
                                    _homeBookingDefaults = GlobalBookerModel.Instance.HomeBookingDefaults?.Clone() as CustomerBookingDefaults;
                                    // The refresh makes the rows read the newly cloned defaults
                                    // rather than the edited object that was just sent.
                                    _homeSettingsAdapter.NotifyDataSetChanged();
                                }
                                else
                                {
                                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.booking_settings), errorMessage, this.Activity, false, null);
                                }
                            });
                        });
                    }
                    else if (_rvRoamingSettings.Visibility == ViewStates.Visible) 
                    {
                        Activity?.RunOnUiThread(() =>
                        {
                            _progressBar.Visibility = ViewStates.Visible;
                        });

                        // The roaming save sends no account details and passes false, and
                        // otherwise follows the same success and error handling as the home
                        // branch.
                        GlobalBookerModel.Instance.ChangeDefaults(_roamingBookingDefaults, null, false, (string errorMessage) =>
                        {
                            Activity?.RunOnUiThread(() =>
                            {
                                _progressBar.Visibility = ViewStates.Gone;

                                if (string.IsNullOrWhiteSpace(errorMessage))
                                {
                                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.booking_settings), Resources.GetString(Resource.String.settings_change_success), this.Activity, false, null);
                                    _roamingBookingDefaults = GlobalBookerModel.Instance.RoamingBookingDefaults?.Clone() as CustomerBookingDefaults;
                                    _roamingSettingsAdapter.NotifyDataSetChanged();
                                }
                                else
                                {
                                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.booking_settings), errorMessage, this.Activity, false, null);
                                }
                            });
                        });
                    }
                }
                else 
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Visible;
                    });

                    // The model's current customer details are sent as they are, together with the
                    // edited notification settings; this callback reports a success flag and an
                    // optional message.
                    GlobalBookerModel.Instance.ChangeDetails(GlobalBookerModel.Instance.Customer?.CustomerDetailsMain, _customerSettings, (bool success, string errorMessage) =>
                    {
                        Activity?.RunOnUiThread(() =>
                        {
                            _progressBar.Visibility = ViewStates.Gone;
                        });

                        // On success the edited copy is replaced by a fresh clone of the model's
                        // settings, so the toggles now show the saved state.
                        if (success)
                        {
                            MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.notification_settings), Resources.GetString(Resource.String.settings_change_success), this.Activity, false, null);
                            _customerSettings = GlobalBookerModel.Instance?.Customer?.Settings?.Clone() as CustomerSettings;
                            _notificationSettingsAdapter.NotifyDataSetChanged();
                        }
                        else 
                        {
                            // The failure dialog opens only when errorMessage is not blank.
                            if (!string.IsNullOrWhiteSpace(errorMessage)) 
                            {
                                // The tag string only names this dialog in the FragmentManager.
                                new LORRIRIAAlertDialogFragment(Resources.GetString(Resource.String.notification_settings_update_failed), errorMessage, null).Show(FragmentManager, "Notification Settings Update Failed Dialog");
                            }
                        }
                    });
                }
            };

            _llBookingSettings = view.FindViewById<LinearLayout>(Resource.Id.llBookingSettings);
            _llNotificationSettings = view.FindViewById<LinearLayout>(Resource.Id.llNotificationSettings);

            _settings_type = view.FindViewById<HomeRoamingScopeBar>(Resource.Id.settings_type);

            if (GlobalBookerModel.Instance.AppConfiguration.RoamingEnabled)
            {
                _settings_type.RadioGroup.OnCheckedChanged += (object sender, int id) =>
                {
                    // When the checked id is home_settings the home list is rebuilt; any other
                    // checked id selects the roaming list.
                    ShowBookingSettings(id == Resource.Id.home_settings);
                };
            }
            else 
            {
                _settings_type.Visibility = ViewStates.Gone;
            }

            _rvHomeSettings = view.FindViewById<RecyclerView>(Resource.Id.rvHomeSettings);
            _homeSettingsType = new List<SettingType>();
            // The adapter gets the row list, true for home, this fragment through the Fragment
            // method, and a click callback that switches on the row's SettingType. Each branch
            // opens a chooser whose result is written into _homeBookingDefaults and followed by a
            // refresh.
            _homeSettingsAdapter = new SettingsListAdapter(_homeSettingsType, true, Fragment, (type) =>
            {
                ServiceDetails serviceDetails = GlobalBookerModel.Instance.HomeServiceDetails;
                // Fleet settings are matched by ordinal, case-sensitive comparison of Identifier
                // with the edited FleetID: "F1" matches "F1" but not "f1". The result is null when
                // nothing matches.
                FleetServiceSettings fleetServiceSettings = serviceDetails?.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(fs.Identifier, _homeBookingDefaults?.FleetID) == 0));

                if (type == SettingType.Payment) 
                {
                    // The picker is seeded with the effective current method from
                    // DefaultPaymentMethod(true), so a stored None already shows the fleet's
                    // default method.
                    PaymentSelectionDialogFragment paymentSelectionDialogFragment = new PaymentSelectionDialogFragment(fleetServiceSettings, DefaultPaymentMethod(true), false, fleetServiceSettings?.BookingPaymentFacilities, (method) =>
                    {
                        _homeBookingDefaults.PaymentMethod = method;
                        _homeSettingsAdapter.NotifyDataSetChanged();
                    });

                    paymentSelectionDialogFragment.Show(FragmentManager, "Select Payment Type");
                }
                else if (type == SettingType.CarType)
                {
                    HostConfiguration hostConfiguration = GlobalBookerModel.Instance.HostConfigurationHome;
                    // The current fleet and car type are resolved from the edited defaults so the
                    // picker opens with them preselected; both are null when the stored
                    // identifiers match nothing.
                    FleetDetails fleetDetails = DefaultFleet(true);
                    CarType carType = DefaultCarType(fleetDetails, true);
                    CarTypeSelectionDialogFragment carTypeSelectionDialogFragment = new CarTypeSelectionDialogFragment(hostConfiguration.Fleets, fleetDetails, carType, (fleet, selectedCarType) =>
                    {
                        _homeBookingDefaults.FleetID = fleet?.Identifier?.Clone() as string;
                        _homeBookingDefaults.CarTypeID = selectedCarType?.Identifier?.Clone() as string;
                        _homeSettingsAdapter.NotifyDataSetChanged();
                    });

                    carTypeSelectionDialogFragment.Show(FragmentManager, Resources.GetString(Resource.String.select_car_type));
                }
                else if (type == SettingType.Tip)
                {
                    // The dialog gets a clone of the matching TipInfo, not the object in the
                    // model's tip list, and only the chosen tip's Identifier is stored back; a
                    // null tip sets TipID to null.
                    TipInfo tipInfo = DefaultTip(true)?.Clone() as TipInfo;
                    TipSelectionDialogFragment tipSelectionDialogFragment = new TipSelectionDialogFragment(tipInfo, (tip) => 
                    {
                        _homeBookingDefaults.TipID = tip?.Identifier;
                        _homeSettingsAdapter.NotifyDataSetChanged();
                    });

                    tipSelectionDialogFragment.Show(FragmentManager, "Select Tip");
                }
                else if (type == SettingType.Account)
                {
                    // AccountFragment is pushed into frameContainer with the edited account copy;
                    // its callback keeps a clone of the returned details, removes that fragment
                    // and refreshes the list.
                    FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new AccountFragment(_accountDetails, (accountDetails, fragment) =>
                    {
                        _accountDetails = accountDetails?.Clone() as AccountDetails;
                        FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, fragment, true, true);
                        _homeSettingsAdapter.NotifyDataSetChanged();
                    }));
                }
                else if (type == SettingType.Card) 
                {
                    // When HomeCards is null or empty the add-card screen opens; with one or more
                    // cards the registered-cards screen opens.
                    List<CreditCardRegistration> cardRegistrations = GlobalBookerModel.Instance?.RegisteredCards?.HomeCards;
                    // Both card screens get their own clone of the default payment gateway
                    // settings.
                    PaymentGatewaySettings defaultPaymentGatewaySettings = serviceDetails?.DefaultPaymentGateway?.Clone() as PaymentGatewaySettings;

                    if (cardRegistrations?.Count > 0)
                    {
                        // Go To Card Selection
                        FragmentsManager.Instance.AddFragment((AppCompatActivity)(Activity), Resource.Id.frameContainer, new RegisteredCardsFragment(true, defaultPaymentGatewaySettings, null, (registeredCardsFragment) =>
                        {
                            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, registeredCardsFragment, true, true);
                            // Card screens save on their own, so on return the payment method
                            // and tip they may have saved are taken from the model; the other
                            // unsaved home edits stay.
                            _homeBookingDefaults = WithSavedCardChoices(_homeBookingDefaults, GlobalBookerModel.Instance.HomeBookingDefaults);
                            _homeSettingsAdapter.NotifyDataSetChanged();
                        }));
                    }
                    else
                    {
                        // This callback runs the same merge and refresh whatever isSuccess is, so
                        // a cancelled or failed add still pulls in the saved payment method and
                        // tip.
                        FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new AddCardFragment(defaultPaymentGatewaySettings, true, false, false, (isSuccess, registration, addCardFragment) =>
                        {
                            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, addCardFragment, true, true);
                            _homeBookingDefaults = WithSavedCardChoices(_homeBookingDefaults, GlobalBookerModel.Instance.HomeBookingDefaults);
                            _homeSettingsAdapter.NotifyDataSetChanged();
                        }, IsValidProfileName));
                    }
                }
                else if (type == SettingType.PreferredDriver) 
                {
                    // The dialog is pre-filled with the current number; a nullable int without a
                    // value turns into an empty string here.
                    new AccountInfoDialogFragment(Resources.GetString(Resource.String.preferred_driver), _homeBookingDefaults.PreferredDriverNumber.ToString(), true, false, (driverNumberStr) =>
                    {
                        // Blank input clears the preferred driver to null, "42" stores 42, and
                        // "4x" fails TryParse and leaves the value and the list unchanged.
                        if (!string.IsNullOrWhiteSpace(driverNumberStr))
                        {
                            bool ok = int.TryParse(driverNumberStr, out int number);

                            if (ok)
                            {
                                _homeBookingDefaults.PreferredDriverNumber = number;
                                _homeSettingsAdapter.NotifyDataSetChanged();
                            }
                        }
                        else
                        {
                            _homeBookingDefaults.PreferredDriverNumber = null;
                            _homeSettingsAdapter.NotifyDataSetChanged();
                        }

                    }, true).Show(FragmentManager, "Driver Number Dialog");
                }
            }); 
            // Each list gets a vertical LinearLayoutManager, the default item animator and divider
            // lines that run along the layout's orientation.
            LinearLayoutManager layoutManagerHome = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvHomeSettings.SetLayoutManager(layoutManagerHome);
            _rvHomeSettings.SetAdapter(_homeSettingsAdapter);
            _rvHomeSettings.SetItemAnimator(new DefaultItemAnimator());
            DividerItemDecoration dividerItemDecoratorHome = new DividerItemDecoration(_rvHomeSettings.Context, layoutManagerHome.Orientation);
            _rvHomeSettings.AddItemDecoration(dividerItemDecoratorHome);

            _rvRoamingSettings = view.FindViewById<RecyclerView>(Resource.Id.rvRoamingSettings);
            _roamingSettingsType = new List<SettingType>();
            // The roaming callback handles only Payment, CarType and Card. PreferredDriver and
            // Account rows, which ShowBookingSettings can also add for roaming, have no branch
            // here, so clicking them does nothing.
            _roamingSettingsAdapter = new SettingsListAdapter(_roamingSettingsType, false, Fragment, (type) =>
            {
                ServiceDetails serviceDetails = GlobalBookerModel.Instance.RoamingServiceDetails;
                FleetServiceSettings fleetServiceSettings = serviceDetails?.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(fs.Identifier, _roamingBookingDefaults?.FleetID) == 0));

                if (type == SettingType.Payment)
                {
                    PaymentSelectionDialogFragment paymentSelectionDialogFragment = new PaymentSelectionDialogFragment(fleetServiceSettings, DefaultPaymentMethod(false), false, fleetServiceSettings?.BookingPaymentFacilities, (method) =>
                    {
                        _roamingBookingDefaults.PaymentMethod = method;
                        _roamingSettingsAdapter.NotifyDataSetChanged();
                    });

                    paymentSelectionDialogFragment.Show(FragmentManager, "Select Payment Type");
                }
                else if (type == SettingType.CarType)
                {
                    HostConfiguration hostConfiguration = GlobalBookerModel.Instance.HostConfigurationRoaming;
                    FleetDetails fleetDetails = DefaultFleet(false);
                    CarType carType = DefaultCarType(fleetDetails, false);
                    CarTypeSelectionDialogFragment carTypeSelectionDialogFragment = new CarTypeSelectionDialogFragment(hostConfiguration.Fleets, fleetDetails, carType, (fleet, selectedCarType) =>
                    {
                        _roamingBookingDefaults.FleetID = fleet?.Identifier?.Clone() as string;
                        _roamingBookingDefaults.CarTypeID = selectedCarType?.Identifier?.Clone() as string;
                        _roamingSettingsAdapter.NotifyDataSetChanged();
                    });

                    carTypeSelectionDialogFragment.Show(FragmentManager, Resources.GetString(Resource.String.select_car_type));
                }
                else if (type == SettingType.Card)
                {
                    // RoamingCards is read through IList and checked for null and count
                    // explicitly; an empty or missing list leads to the add-card screen.
                    IList<CreditCardRegistration> cardRegistrations = GlobalBookerModel.Instance?.RegisteredCards?.RoamingCards;
                    PaymentGatewaySettings defaultPaymentGatewaySettings = serviceDetails?.DefaultPaymentGateway?.Clone() as PaymentGatewaySettings;

                    if (cardRegistrations != null && cardRegistrations.Count > 0)
                    {
                        // Go To Card Selection
                        FragmentsManager.Instance.AddFragment((AppCompatActivity)(Activity), Resource.Id.frameContainer, new RegisteredCardsFragment(false, defaultPaymentGatewaySettings, null, (registeredCardsFragment) =>
                        {
                            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, registeredCardsFragment, true, true);
                            // The same merge as the home card screens: the saved payment method
                            // and tip are taken from the model's roaming defaults, and unsaved
                            // roaming edits such as FleetID stay.
                            _roamingBookingDefaults = WithSavedCardChoices(_roamingBookingDefaults, GlobalBookerModel.Instance.RoamingBookingDefaults);
                            _roamingSettingsAdapter.NotifyDataSetChanged();
                        }));
                    }
                    else
                    {
                        FragmentsManager.Instance.AddFragment((AppCompatActivity)Activity, Resource.Id.frameContainer, new AddCardFragment(defaultPaymentGatewaySettings, false, false, false, (isSuccess, registration, addCardFragment) =>
                        {
                            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, addCardFragment, true, true);
                            _roamingBookingDefaults = WithSavedCardChoices(_roamingBookingDefaults, GlobalBookerModel.Instance.RoamingBookingDefaults);
                            _roamingSettingsAdapter.NotifyDataSetChanged();
                        }, IsValidProfileName));
                    }
                }
            });

            LinearLayoutManager layoutManagerRoaming = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvRoamingSettings.SetLayoutManager(layoutManagerRoaming);
            _rvRoamingSettings.SetAdapter(_roamingSettingsAdapter);
            _rvRoamingSettings.SetItemAnimator(new DefaultItemAnimator());
            DividerItemDecoration dividerItemDecoratorRoaming = new DividerItemDecoration(_rvRoamingSettings.Context, layoutManagerRoaming.Orientation);
            _rvRoamingSettings.AddItemDecoration(dividerItemDecoratorRoaming);

            _rvNotificationSettings = view.FindViewById<RecyclerView>(Resource.Id.rvNotificationSettings);
            _notificationSettingsType = new List<NotificationSettingsType>();
            // This runs before the adapter is built, so the list is already filled and
            // _customerSettings is already cloned when the adapter first reads them.
            BindNotificationTypes();
            _notificationSettingsAdapter = new NotificationSettingsListAdapter(_notificationSettingsType, Fragment, (notificationType) =>
            {
                // Header rows match no case and toggle nothing, but they still lead to the refresh
                // below. A toggle lives only in the clone until Save sends it.
                switch (notificationType)
                {
                    case NotificationSettingsType.EmailOnApproach: _customerSettings.EmailOnApproach = !_customerSettings.EmailOnApproach; break;
                    case NotificationSettingsType.MessageOnApproach: _customerSettings.SMSOnApproach = !_customerSettings.SMSOnApproach; break;
                    case NotificationSettingsType.BookingAccept: _customerSettings.SoundOnAccept = !_customerSettings.SoundOnAccept; break;
                    case NotificationSettingsType.CarOnApproach: _customerSettings.SoundOnApproach = !_customerSettings.SoundOnApproach; break;
                }

                _notificationSettingsAdapter.NotifyDataSetChanged();
            });

            LinearLayoutManager layoutManagerNotification = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvNotificationSettings.SetLayoutManager(layoutManagerNotification);
            _rvNotificationSettings.SetAdapter(_notificationSettingsAdapter);
            _rvNotificationSettings.SetItemAnimator(new DefaultItemAnimator());
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(_rvNotificationSettings.Context, layoutManagerNotification.Orientation);
            _rvNotificationSettings.AddItemDecoration(dividerItemDecoration);

            _btnBookingSettings = view.FindViewById<LinearLayout>(Resource.Id.btnBookingSettings);
            // Switches the title, the visible panel and the selected label to the booking tab. The
            // home or roaming list visibility is left as it was, so the last scope choice stays.
            _btnBookingSettings.Click += (sender, args) => 
            {
                _lblTitle.Text = Resources.GetString(Resource.String.booking_settings);
                _llBookingSettings.Visibility = ViewStates.Visible;
                _llNotificationSettings.Visibility = ViewStates.Gone;
                _lblBooking.Selected = true;
                _lblNotification.Selected = false;
            };

            _btnNotificationSettings = view.FindViewById<LinearLayout>(Resource.Id.btnNotificationSettings);
            // The reverse of the booking tab button; each handler sets both panels and both
            // labels, so the two tabs never show at once.
            _btnNotificationSettings.Click += (sender, args) => 
            {
                _lblTitle.Text = Resources.GetString(Resource.String.notification_settings);
                _llBookingSettings.Visibility = ViewStates.Gone;
                _llNotificationSettings.Visibility = ViewStates.Visible;
                _lblNotification.Selected = true;
                _lblBooking.Selected = false;
            };

            // The progress bar is looked up after the Save handler is attached; this works because
            // the handler reads _progressBar only when Save is clicked.
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar); 

            // Builds the initial home rows; when roaming is disabled this is the only call that
            // fills a booking list.
            ShowBookingSettings(true);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribing on resume and unsubscribing on pause keeps exactly one handler attached
            // while the fragment is in the foreground.
            GlobalBookerModel.Instance.AccountDetailsChanged += OnAccountDetailsChanged;
        }

        public override void OnPause()
        {
            GlobalBookerModel.Instance.AccountDetailsChanged -= OnAccountDetailsChanged;
            base.OnPause();
        }

        #endregion

        #region Private Methods

        private void OnAccountDetailsChanged(object sender, EventArgs e)
        {
            // The model's account details replace the local copy, which drops any unsaved account
            // edit, and the home list is then refreshed on the UI thread.
            _accountDetails = GlobalBookerModel.Instance.AccountDetails?.Clone() as AccountDetails;

            Activity?.RunOnUiThread(() =>
            {
                _homeSettingsAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Card screens save the payment method and tip on their own: those two are taken from
        /// the saved defaults, and the other unsaved edits stay. With either side missing, the
        /// result is a copy of the saved defaults.
        /// </summary>
        private static CustomerBookingDefaults WithSavedCardChoices(CustomerBookingDefaults edited, CustomerBookingDefaults saved)
        {
            // The edited object itself is changed and returned, not a copy. Example: edited has
            // FleetID "F2" (unsaved) and saved has Card with TipID "T1", so the result keeps "F2"
            // with Card and "T1".
            if (edited == null || saved == null)
                return saved?.Clone() as CustomerBookingDefaults;

            edited.PaymentMethod = saved.PaymentMethod;
            edited.TipID = saved.TipID;
            return edited;
        }

        /// <summary>
        /// Returns true for every input, null included, so no profile name is ever rejected.
        /// </summary>
        public bool IsValidProfileName(string profileName) 
        {
            return true;
        }

        /// <summary>
        /// Shows one list, hides the other, then clears that list's row types and adds them back in
        /// a fixed order: for home that is Payment, CarType, Tip, PreferredDriver, Account, Card.
        /// Any row whose condition fails is simply left out.
        /// </summary>
        private void ShowBookingSettings(bool isHome)
        {
            GlobalBookerModel globalBookerModel = GlobalBookerModel.Instance;

            if (isHome)
            {
                _rvHomeSettings.Visibility = ViewStates.Visible;
                _rvRoamingSettings.Visibility = ViewStates.Gone;
                _homeSettingsType.Clear();

                var hostConfiguration = globalBookerModel.HostConfigurationHome;
                var serviceDetails = globalBookerModel.HomeServiceDetails;

                // Without host settings, home service details or home defaults, the row list is
                // left empty after the Clear above.
                if (hostConfiguration?.HostSettings != null && serviceDetails != null && _homeBookingDefaults != null)
                {
                    var fleetSettings = serviceDetails.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(_homeBookingDefaults.FleetID, fs.Identifier) == 0));
                    
                    if (fleetSettings != null)
                    {
                        // The Payment row appears only when the matched fleet offers at least one
                        // payment method; with no fleet match it is left out.
                        if ((fleetSettings.PaymentMethods?.Count ?? 0) > 0)
                        {
                            _homeSettingsType.Add(SettingType.Payment);
                        }
                    }

                    if ((hostConfiguration.Fleets?.Count ?? 0) > 0)
                    {
                        _homeSettingsType.Add(SettingType.CarType);
                    }

                    // The Tip row needs at least one tip and a default payment gateway.
                    if (serviceDetails != null && (serviceDetails.Tips?.Count() ?? 0) > 0)
                    {
                        if (serviceDetails?.DefaultPaymentGateway != null)
                        {
                            _homeSettingsType.Add(SettingType.Tip);

                            // A stored TipID that matches no tip exactly is reset to an empty
                            // string in the edited copy: with "T9" stored and tips "T1" and "T2",
                            // TipID becomes "". DefaultTip trims before matching, but this check
                            // does not.
                            if (!string.IsNullOrWhiteSpace(_homeBookingDefaults.TipID))
                            {
                                TipInfo tipInfo = serviceDetails?.Tips?.FirstOrDefault<TipInfo>(t => String.CompareOrdinal(t.Identifier, _homeBookingDefaults.TipID) == 0);

                                if (tipInfo == null)
                                {
                                    _homeBookingDefaults.TipID = string.Empty;
                                }
                            }
                        }
                    }

                    if (hostConfiguration.HostSettings.PreferredDriverEnabled)
                    {
                        _homeSettingsType.Add(SettingType.PreferredDriver);
                    }
                    
                    // FirstOrDefault compared with Account works as a membership test on the
                    // fleet's methods, and the host must also enable ShowAccountBookingOption for
                    // the Account row to appear.
                    if ((fleetSettings?.PaymentMethods?.FirstOrDefault<BookingPaymentMethod>(pm => pm == BookingPaymentMethod.Account) == BookingPaymentMethod.Account) && ((hostConfiguration?.HostSettings?.ShowAccountBookingOption ?? false) == true))
                    {
                        _homeSettingsType.Add(SettingType.Account);
                    }

                    // The Card row needs Card among the fleet's methods, a default gateway and a
                    // DecryptedURL that is not blank.
                    if ( (fleetSettings?.PaymentMethods?.FirstOrDefault<BookingPaymentMethod>(pm => pm == BookingPaymentMethod.Card) == BookingPaymentMethod.Card) && (serviceDetails?.DefaultPaymentGateway != null) )
                    {
                        if (!string.IsNullOrWhiteSpace(serviceDetails?.DefaultPaymentGateway?.DecryptedURL))
                        {
                            _homeSettingsType.Add(SettingType.Card);
                        }
                    }

                    _homeSettingsAdapter.NotifyDataSetChanged();
                }
            }
            else 
            {
                _rvHomeSettings.Visibility = ViewStates.Gone;
                _rvRoamingSettings.Visibility = ViewStates.Visible;
                _roamingSettingsType.Clear();

                var hostConfiguration = globalBookerModel.HostConfigurationRoaming;
                var serviceDetails = globalBookerModel.RoamingServiceDetails;

                // fleetSettings stays null unless host settings, service details and roaming
                // defaults all exist. The CarType and PreferredDriver rows depend only on
                // hostConfiguration, so they can still appear without them. Roaming never adds a
                // Tip row.
                FleetServiceSettings fleetSettings = null;

                if (hostConfiguration?.HostSettings != null && serviceDetails != null && _roamingBookingDefaults != null)
                {
                    fleetSettings = serviceDetails.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(_roamingBookingDefaults.FleetID, fs.Identifier) == 0));
                }
                
                if (fleetSettings != null)
                {
                    if ((fleetSettings.PaymentMethods?.Count ?? 0) > 0)
                    {
                        _roamingSettingsType.Add(SettingType.Payment);
                    }
                }

                if (hostConfiguration != null)
                {
                    if ((hostConfiguration.Fleets?.Count ?? 0) > 0)
                    {
                        _roamingSettingsType.Add(SettingType.CarType);
                    }
                }

                if (hostConfiguration != null)
                {
                    if (hostConfiguration.HostSettings?.PreferredDriverEnabled == true)
                    {
                        _roamingSettingsType.Add(SettingType.PreferredDriver);
                    }
                }

                if (fleetSettings?.PaymentMethods?.FirstOrDefault<BookingPaymentMethod>(pm => pm == BookingPaymentMethod.Account) == BookingPaymentMethod.Account)
                {
                    // hostConfiguration cannot be null here: a non-null fleetSettings is set only
                    // after the earlier check found hostConfiguration.HostSettings present.
                    if (hostConfiguration.HostSettings?.ShowAccountBookingOption ?? false)
                    {
                        _roamingSettingsType.Add(SettingType.Account);
                    }
                }

                if (fleetSettings?.PaymentMethods?.FirstOrDefault<BookingPaymentMethod>(pm => pm == BookingPaymentMethod.Card) == BookingPaymentMethod.Card)
                {
                    if (serviceDetails?.DefaultPaymentGateway != null)
                    {
                        if (!string.IsNullOrWhiteSpace(serviceDetails?.DefaultPaymentGateway?.DecryptedURL))
                        {
                            _roamingSettingsType.Add(SettingType.Card);
                        }
                    }
                }

                // Unlike the home branch, the roaming adapter is notified even when no rows were
                // added.
                _roamingSettingsAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Clones the customer's settings and lists the rows in order: the on-approach header,
        /// email, an optional SMS row, then the sound header, booking accept and car on approach.
        /// </summary>
        private void BindNotificationTypes()
        {
            GlobalBookerModel globalBookerModel = GlobalBookerModel.Instance;
            _customerSettings = globalBookerModel.Customer?.Settings?.Clone() as CustomerSettings;

            _notificationSettingsType.Clear();
            _notificationSettingsType.Add(NotificationSettingsType.OnApproachHeader);
            _notificationSettingsType.Add(NotificationSettingsType.EmailOnApproach);

            if (globalBookerModel != null)
            {
                // The SMS row depends only on the home host configuration's SMSOnApproachEnabled
                // flag; a missing configuration counts as disabled.
                if (globalBookerModel.HostConfigurationHome?.HostSettings?.SMSOnApproachEnabled == true)
                {
                    _notificationSettingsType.Add(NotificationSettingsType.MessageOnApproach);
                }
            }

            _notificationSettingsType.Add(NotificationSettingsType.SoundNotificationHeader);
            _notificationSettingsType.Add(NotificationSettingsType.BookingAccept);
            _notificationSettingsType.Add(NotificationSettingsType.CarOnApproach);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns this instance; the adapters are given this method rather than the instance
        /// itself.
        /// </summary>
        public SettingsFragment Fragment()
        {
            return this;
        }

        public void OnBackButtonClick()
        {
            // Asks FragmentsManager to take this fragment off the activity, passing the same two
            // flags as the child screens use when they close.
            FragmentsManager.Instance.RemoveFragment((AppCompatActivity)Activity, this, true, true);
        }

        /// <summary>
        /// Toggle rows read the edited clone, and a null clone reads as false. Header types fall
        /// into the default branch and return true.
        /// </summary>
        public bool IsNotificationEnabled(NotificationSettingsType type)
        {
            switch (type)
            {
                case NotificationSettingsType.EmailOnApproach: return _customerSettings?.EmailOnApproach ?? false;
                case NotificationSettingsType.MessageOnApproach: return _customerSettings?.SMSOnApproach ?? false;
                case NotificationSettingsType.BookingAccept: return _customerSettings?.SoundOnAccept ?? false;
                case NotificationSettingsType.CarOnApproach: return _customerSettings?.SoundOnApproach ?? false;
                default: return true;
            }
        }

        public FleetDetails DefaultFleet(bool isHome)
        {
            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;
            var hostConfiguration = isHome ? GlobalBookerModel.Instance.HostConfigurationHome : GlobalBookerModel.Instance.HostConfigurationRoaming;

            // Returns the fleet whose Identifier matches the chosen scope's FleetID by ordinal
            // comparison, or null when nothing matches.
            return hostConfiguration?.Fleets?.FirstOrDefault<FleetDetails>(fs => String.CompareOrdinal(fs.Identifier, bookingDefuaults?.FleetID) == 0);
        }

        public CarType DefaultCarType(FleetDetails fleet, bool isHome)
        {
            // A null fleet argument falls back to the fleet resolved from the defaults, so passing
            // null still finds the car type of the stored fleet.
            fleet = fleet ?? DefaultFleet(isHome);

            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;

            return fleet?.FindCarType(bookingDefuaults?.CarTypeID);
        }

        public TipInfo DefaultTip(bool isHome)
        {
            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;
            var serviceDetails = isHome ? GlobalBookerModel.Instance.HomeServiceDetails : GlobalBookerModel.Instance.RoamingServiceDetails;

            // A blank or missing TipID returns null without searching. Otherwise both identifiers
            // are trimmed before the ordinal match, so " T1 " matches "T1".
            if (!string.IsNullOrWhiteSpace(bookingDefuaults?.TipID))
            {
                return serviceDetails?.Tips?.FirstOrDefault<TipInfo>(t => String.CompareOrdinal(t.Identifier?.Trim(), bookingDefuaults?.TipID?.Trim()) == 0);
            }

            return null;
        }

        public BookingPaymentMethod DefaultPaymentMethod(bool isHome)
        {
            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;
            var serviceDetails = isHome ? GlobalBookerModel.Instance.HomeServiceDetails : GlobalBookerModel.Instance.RoamingServiceDetails;

            // When no defaults exist, the null-conditional result is not equal to None, so the
            // else branch returns None.
            if (bookingDefuaults?.PaymentMethod == BookingPaymentMethod.None)
            {
                // A stored None resolves to the matched fleet's default: with FleetID "F1" and
                // fleet F1 defaulting to Card, Card is returned. Without a matching fleet the
                // method falls through to None.
                var fleetSettings = serviceDetails?.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(fs.Identifier, bookingDefuaults.FleetID) == 0));

                if (fleetSettings != null)
                {
                    return fleetSettings.DefaultPaymentMethod;
                }
            }
            else 
            {
                return bookingDefuaults?.PaymentMethod ?? BookingPaymentMethod.None;
            }

            return BookingPaymentMethod.None;
        }

        public string PaymentMethodDescription(bool isHome, BookingPaymentMethod paymentMethod)
        {
            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;
            var serviceDetails = isHome ? GlobalBookerModel.Instance.HomeServiceDetails : GlobalBookerModel.Instance.RoamingServiceDetails;

            // Cash is always labelled with the cash string. Other methods take the matched fleet's
            // description, and without a matching fleet they also fall back to the cash string.
            if (paymentMethod == BookingPaymentMethod.Cash)
            {
                return Resources.GetString(Resource.String.cash);
            }
            else 
            {
                var fleetSettings = serviceDetails?.FleetSettings?.FirstOrDefault<FleetServiceSettings>(fs => (String.CompareOrdinal(fs.Identifier, bookingDefuaults?.FleetID) == 0));

                if (fleetSettings != null)
                {
                    return fleetSettings.PaymentMethodDescription(paymentMethod);
                }
            }

            return Resources.GetString(Resource.String.cash);
        }

        public string PreferredDriver(bool isHome)
        {
            var bookingDefuaults = isHome ? _homeBookingDefaults : _roamingBookingDefaults;

            // Formats the nullable number, so a missing defaults object or a null number gives ""
            // and 42 gives "42".
            return string.Format("{0}", bookingDefuaults?.PreferredDriverNumber);
        }

        public string AccountDetails(bool isHome) 
        {
            // The home row reads AccountNumber from the model, not from the edited _accountDetails
            // copy; roaming always returns an empty string.
            if (isHome)
            {
                return GlobalBookerModel.Instance?.AccountDetails?.AccountNumber;
            }
            return string.Empty;
        }

        public string CardTitle(bool isHome)
        {
            var cardRegistrations = isHome ? GlobalBookerModel.Instance?.RegisteredCards?.HomeCards : GlobalBookerModel.Instance?.RegisteredCards?.RoamingCards;
            // Shows the registered-card label when the scope has at least one card, and the
            // add-card label when the list is null or empty.
            return Resources.GetString(cardRegistrations?.Count > 0 ? Resource.String.registered_credit_card : Resource.String.add_credit_card);
        }

        #endregion
    }
}
