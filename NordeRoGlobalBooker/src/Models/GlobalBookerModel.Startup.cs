using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.AppCenter.Analytics;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Networking;
using NordeRo.GlobalBooker.Networking.AppSession;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Networking.Customer;
using NordeRo.GlobalBooker.Networking.CustomerApp;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    public partial class GlobalBookerModel : IWebAPIRequest
    {
        private const string NotificationChannelId = "GlobalBooker";

        #region Start-up

        /// <summary>
        /// The channel the app's notifications are shown in.
        /// </summary>
        private void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                return;

            var channel = new NotificationChannel(NotificationChannelId, Application.Context.GetString(Resource.String.channel_name), NotificationImportance.Default)
            {
                Description = Application.Context.GetString(Resource.String.channel_description)
            };
            ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).CreateNotificationChannel(channel);
        }

        /// <summary>
        /// Gets the host addresses first when they are not known yet, then the app configuration,
        /// which is kept in the app realm. The callback gets the configuration, or null when it
        /// could not be had.
        /// </summary>
        public void GetAppConfiguration(Action<AppConfiguration> callbackAction)
        {
            if (HostDetails == null)
            {
                var hostRequest = new HostRequest(RequestType.Default, new HostRequestData()) { Delegate = this, SendWhenLoggedOut = true };
                hostRequest.OnSuccess += (apiRequest, response) =>
                {
                    if (response.Success && response.Response is HostResponseData hostResponseData)
                    {
                        HostDetails = new HostDetails(hostResponseData);
                        GetAppConfiguration(callbackAction);
                    }
                    else
                    {
                        callbackAction?.Invoke(null);
                    }
                };
                hostRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(null); };
                hostRequest.Execute();
                return;
            }

            var storedConfiguration = _appDataRealm.All<AppConfiguration>().FirstOrDefault();
            var requestData = new ConfigurationRequestData
            {
                DisclaimerDataStamp = storedConfiguration?.DisclaimerDataStamp,
                TermsAndConditionsDataStamp = storedConfiguration?.TermsAndConditionsDataStamp,
                BookingFeaturesDataStamp = storedConfiguration?.BookingFeaturesDataStamp,
                DriverRatingFeedbackOptionsDataStamp = storedConfiguration?.DriverRatingFeedbackOptionsDataStamp,
                DriverRatingPromotionOptionsDataStamp = storedConfiguration?.DriverRatingPromotionOptionsDataStamp,
                RidePayDisplayTextDataStamp = storedConfiguration?.RidePayDisplayTextDataStamp
            };

            var request = new AppConfigurationRequest(RequestType.Default, requestData) { Delegate = this, SendWhenLoggedOut = true };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is ConfigurationResponseData configurationResponseData)
                {
                    if (storedConfiguration == null)
                    {
                        storedConfiguration = new AppConfiguration(configurationResponseData);
                        _appDataRealm.Write(() => { _appDataRealm.Add(storedConfiguration); });
                    }
                    else
                    {
                        storedConfiguration.UpdateDetails(configurationResponseData, _appDataRealm);
                    }

                    AppConfiguration = storedConfiguration;
                }

                callbackAction?.Invoke(AppConfiguration);
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(AppConfiguration); };
            request.Execute();
        }

        /// <summary>
        /// Drops the bookings held in memory; the login that follows rebuilds them from the
        /// customer's store.
        /// </summary>
        private void RemoveRecentBookings()
        {
            lock (_bookingHistoryLock)
            {
                BookingHistory?.Bookings.Clear();
                BookingHistory?.ActiveBookings?.Clear();
                BookingHistory?.RecentLocations.Clear();
            }
        }

        /// <summary>
        /// Sends a line to the service's log; with _forceAppCenter it is also tracked in App Center
        /// under this run's event name.
        /// </summary>
        public void LogMessage(string message, LogType logType, string bookingIdentifier, bool _forceAppCenter)
        {
            if (_forceAppCenter)
                Analytics.TrackEvent(LogEventName, new Dictionary<string, string> { { logType.ToString(), message } });

            var requestData = new LogRequestData
            {
                LogType = logType,
                BookingIdentifier = bookingIdentifier,
                Message = message
            };
            new LogRequest(RequestType.Default, requestData) { Delegate = this }.Execute();
        }

        #endregion

        #region Login cascade

        public void RetrieveBookingDefaults(bool isHome)
        {
            RetrieveBookingDefaults(isHome, null);
        }

        /// <summary>
        /// Gets the home defaults of a customer who has just registered. The callback tells whether
        /// their payment method needs updating: none is set, or it is a card while no card is
        /// registered.
        /// </summary>
        public void RetrieveBookingDefaults(Action<bool> callbackAction)
        {
            // Before any login the home host is not known yet; it comes with the app configuration.
            if (HostDetails == null)
                GetAppConfiguration(appConfiguration => { if (HostDetails != null) RetrieveBookingDefaults(true, callbackAction); else callbackAction?.Invoke(false); });
            else
                RetrieveBookingDefaults(true, callbackAction);
        }

        private void RetrieveBookingDefaults(bool isHome, Action<bool> callbackAction)
        {
            // A registering customer is not logged in yet but already has a session.
            var request = new GetDefaultsRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming) { Delegate = this, SendWhenLoggedOut = callbackAction != null };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetCustomerDefaultsResponseData responseData)
                {
                    if (isHome)
                        HomeBookingDefaults = responseData.BookingDefaults;
                    else
                        RoamingBookingDefaults = responseData.BookingDefaults;
                }

                var paymentMethod = HomeBookingDefaults?.PaymentMethod;
                callbackAction?.Invoke(paymentMethod == BookingPaymentMethod.None || (paymentMethod == BookingPaymentMethod.Card && !(RegisteredCards?.HomeCards?.Count > 0)));
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false); };
            request.Execute();
        }

        /// <summary>
        /// Gets the operators of the home or roaming area and raises OnServiceProviderUpdated with
        /// those of the area the device is in.
        /// </summary>
        public void GetServiceProviderDetails(bool isHome)
        {
            var request = new GetServiceProviderDetailsRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, new GetServiceProviderDetailsRequestData()) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetServiceProviderDetailsResponseData responseData
                    && responseData.ServiceProviders?.InSync == DataStampedResponse<List<ServiceProviderDetails>>.InSyncCode.No)
                {
                    ServiceProviderDetails = ServiceProviderDetails ?? new ServiceProviderDetail();
                    if (isHome)
                        ServiceProviderDetails.HomeServiceProviders = responseData.ServiceProviders.Data;
                    else
                        ServiceProviderDetails.RoamingServiceProviders = responseData.ServiceProviders.Data;

                    OnServiceProviderUpdated?.Invoke(this, ServiceProviderDetail);
                }
            };
            request.Execute();
        }

        /// <summary>
        /// Gets what the service offers for sharing the app and keeps it in the app realm.
        /// </summary>
        public void RetrieveShareDetails()
        {
            var request = new GetShareAppDetailsRequest(RequestType.Default, new ShareAppSettingsRequestData()) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is ShareAppSettings shareSettings)
                {
                    _appDataRealm.Write(() =>
                    {
                        if (ShareSettings != null)
                            _appDataRealm.Remove(ShareSettings);
                        ShareSettings = shareSettings;
                        _appDataRealm.Add(ShareSettings);
                    });
                }
            };
            request.Execute();
        }

        /// <summary>
        /// Gets the bookings made since the last retrieval of the home or roaming history.
        /// </summary>
        public void RetrieveBookingHistory(bool isHome)
        {
            var requestTime = DateTime.UtcNow;
            var requestData = new BookingHistoryRequest
            {
                FromBookingCreatedDateUTC = isHome ? BookingHistory?.HomeHistoryRetrievalTime : BookingHistory?.RoamingHistoryRetrievalTime
            };

            var request = new GetBookingHistoryRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is List<Booking> bookings)
                {
                    lock (_bookingHistoryLock)
                    {
                        BookingHistory?.UpdateHistory(bookings, _customerRealm, isHome, requestTime);
                    }
                }
            };
            request.Execute();
        }

        /// <summary>
        /// Checks the active bookings' status now; the checks then repeat while logged in.
        /// </summary>
        public void CheckForActiveBookingsUpdate()
        {
            _bookingStatusUpdateHandler?.RemoveCallbacks(_bookingStatusUpdateRunnable);
            _bookingStatusUpdateHandler?.Post(_bookingStatusUpdateRunnable);
        }

        /// <summary>
        /// One status check of the active bookings, home and roaming, replacing a check still
        /// waiting for its reply; it posts the next one after the foreground interval of the remote
        /// settings.
        /// </summary>
        private void ScheduleNextUpdate()
        {
            if (LoginState != LoginState.LoggedIn)
                return;

            List<BookingIdentifier> identifiers;
            lock (_bookingHistoryLock)
            {
                identifiers = BookingHistory?.ActiveBookings?.Select(b => b.Identifier).Where(i => i != null).ToList() ?? new List<BookingIdentifier>();
            }

            var homeIdentifiers = identifiers.Where(i => !i.IsRoaming).ToList();
            var roamingIdentifiers = identifiers.Where(i => i.IsRoaming).ToList();
            _homeStatusUpdateForBookingsRequest?.Cancel();
            _homeStatusUpdateForBookingsRequest = homeIdentifiers.Count > 0 ? RequestStatusUpdates(homeIdentifiers, RequestType.HostHome) : null;
            _roamingStatusUpdateForBookingsRequest?.Cancel();
            _roamingStatusUpdateForBookingsRequest = roamingIdentifiers.Count > 0 ? RequestStatusUpdates(roamingIdentifiers, RequestType.HostRoaming) : null;

            _bookingStatusUpdateHandler.PostDelayed(_bookingStatusUpdateRunnable, RemoteSettings.ForegroundStatusUpdateIntervalSeconds * 1000L);
        }

        private GetStatusUpdateForBookingsRequest RequestStatusUpdates(List<BookingIdentifier> identifiers, RequestType requestType)
        {
            var request = new GetStatusUpdateForBookingsRequest(requestType, identifiers) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is List<BookingStatus> statuses)
                {
                    foreach (var status in statuses)
                    {
                        Booking booking;
                        lock (_bookingHistoryLock)
                        {
                            booking = BookingHistory?.ActiveBookings?.FirstOrDefault(b => b.Identifier?.Equals(status.Identifier) == true);
                        }

                        if (booking != null)
                            UpdateBookingStatus(booking, status);
                    }
                }
            };
            request.Execute();
            return request;
        }

        /// <summary>
        /// Takes a status reply into a booking of the history: a booking no longer active leaves
        /// the active list, a completed split booking shows the customer's payment result, the
        /// stored copy is updated, and the booking's and the history's events are raised.
        /// </summary>
        private void UpdateBookingStatus(Booking booking, BookingStatus status)
        {
            var wasCompleted = booking.Status == DispatchStatus.Completed;
            booking.BookingStatus = status;
            booking.Status = status.Status;
            booking.StatusText = status.StatusText;
            booking.IsSplitPayment = status.IsSplitPayment;
            booking.BookingOwner = status.BookingOwner;
            booking.BookingFare = status.BookingFare ?? booking.BookingFare;
            if (status.SplitPayments != null)
                booking.SplitPayments = status.SplitPayments;

            // The statuses the booking history counts as active.
            if (status.Status != DispatchStatus.PickedUp && status.Status != DispatchStatus.Accepted && status.Status != DispatchStatus.Dispatched &&
                status.Status != DispatchStatus.Pending && status.Status != DispatchStatus.Updating)
            {
                lock (_bookingHistoryLock)
                {
                    BookingHistory?.ActiveBookings?.Remove(booking);
                }
            }

            if (!wasCompleted && status.Status == DispatchStatus.Completed)
                CheckPaymentStatusForBooking(booking);

            StoreBooking(booking);
            booking.StatusUpdated();
            BookingHistory?.ActiveBookingsUpdated();
        }

        /// <summary>
        /// Writes the booking's current state into its copy in the customer's store.
        /// </summary>
        private void StoreBooking(Booking booking)
        {
            var storedBooking = _customerRealm?.All<Booking>().FirstOrDefault(b => b.BkIdentifier == booking.BkIdentifier);
            if (storedBooking != null)
            {
                _customerRealm.Write(() =>
                {
                    storedBooking.FrozenBooking = JsonConvert.SerializeObject(new FrozenBooking(booking));
                    storedBooking.Status = booking.Status;
                });
            }
        }

        public void RetrieveRemarks(bool isHome)
        {
            var request = new GetRemarksRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, new RemarksRequestData()) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is RemarksResponseData responseData
                    && responseData.Remarks?.InSync == DataStampedResponse<RemarksData>.InSyncCode.No)
                {
                    if (isHome)
                        HomeRemarks = new Remarks(responseData.Remarks.Data);
                    else
                        RoamingRemarks = new Remarks(responseData.Remarks.Data);
                }
            };
            request.Execute();
        }

        /// <summary>
        /// Gets the home or roaming favourites, starting from the ones kept on the device.
        /// </summary>
        public void RetrieveFavorites(bool isHome)
        {
            FavoriteLocations = FavoriteLocations ?? LORRIRIAStorageManager.Instance.Get<FavoriteLocations>(StorageKeys.FavoriteLocations);
            var requestData = new GetFavouritesRequestData
            {
                DataStamp = isHome ? FavoriteLocations?.HomeFavoriteDataStamp : FavoriteLocations?.RoamingFavoriteDataStamp
            };

            var request = new GetFavouritesRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetFavouritesResponseData responseData)
                    ProcessFavorites(responseData.Favourites, isHome);
            };
            request.Execute();
        }

        /// <summary>
        /// Gets the parent tracker contacts, starting from the ones kept on the device.
        /// </summary>
        public void RetrieveTrackMyTaxiContacts()
        {
            TrackMyTaxiContacts = TrackMyTaxiContacts ?? LORRIRIAStorageManager.Instance.Get<TrackMyTaxiContacts>(StorageKeys.TrackMyTaxiNumbers);
            var requestData = new TrackMyTaxiRetrievePhoneNumberRequestData { DataStamp = TrackMyTaxiContacts?.DataStamp };

            var request = new TrackMyTaxiRetrievePhoneNumbersRequest(RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is TrackMyTaxiRetrievePhoneNumberResponseData responseData)
                    ProcessTrackMyTaxiContacts(responseData.MobileNumbers);
            };
            request.Execute();
        }

        /// <summary>
        /// Gets the customer's business account. With checkAuthentication, an account the service
        /// marks for revalidation must be authenticated again before it is booked on.
        /// </summary>
        public void GetCustomerAccountDetails(bool checkAuthentication)
        {
            var request = new GetAccountDetailsRequest(RequestType.HostHome) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetAccountDetailsResponseData responseData)
                {
                    AccountDetails = responseData.Account;
                    if (checkAuthentication && AccountDetails != null && Customer?.RevalidateAccount == true)
                    {
                        AccountReValidationRequired = true;
                        AccountAuthenticationRequired?.Invoke(this, EventArgs.Empty);
                    }

                    AccountDetailsChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            request.Execute();
        }

        #endregion
    }
}
