using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using NordeRo.GlobalBooker.Interfaces;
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
        private string _roamingSystemID;

        #region Session

        /// <summary>
        /// Ends the session on the service and here: status checks stop, the next start does not
        /// log in by itself, and the customer's lists are let go. The email and password stay for
        /// the login screen. The callback runs whatever the service replies.
        /// </summary>
        public void Logout(Action callbackAction)
        {
            var request = new LogoutRequest(RequestType.Default) { Delegate = this, SendWhenLoggedOut = true };
            Action loggedOut = () =>
            {
                _bookingStatusUpdateHandler?.RemoveCallbacks(_bookingStatusUpdateRunnable);
                _appDataRealm.Write(() => { LocalSettings.EnableAutoLogin = false; });
                LoginSessionToken = null;
                FavoriteLocations = null;
                TrackMyTaxiContacts = null;
                PromotionCampaign = null;
                LoginState = LoginState.LoggedOut;
                callbackAction?.Invoke();
            };
            request.OnSuccess += (apiRequest, response) => loggedOut();
            request.OnFailed += (apiRequest) => loggedOut();

            // Requests made while the logout is under way are dropped. The state is set first,
            // as the reply can arrive before Execute returns.
            LoginState = LoginState.LoggingOut;
            request.Execute();
        }

        /// <summary>
        /// The callback always gets a message to show: the service's, or why it failed.
        /// </summary>
        public void SendForgottenPassword(string email, Action<string> callbackAction)
        {
            var request = new SendForgottenPasswordEmailRequest(RequestType.Default, new SendForgottenPasswordEmailRequestData { Email = email }) { Delegate = this, SendWhenLoggedOut = true };
            request.OnSuccess += (apiRequest, response) =>
            {
                var message = response.Success ? (response.Response as SendForgottenPasswordEmailResponseData)?.Message : response.ErrorMessage;
                callbackAction?.Invoke(string.IsNullOrWhiteSpace(message) && !response.Success ? Application.Context.GetString(Resource.String.unable_to_email_password) : message);
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(Application.Context.GetString(Resource.String.unable_to_email_password)); };
            request.Execute();
        }

        #endregion

        #region Bookings

        /// <summary>
        /// Creates the booking and adds it to the history. The callback gets the service's message,
        /// the booking (null when it failed), and whether it failed because the business account
        /// must be verified again.
        /// </summary>
        public void CreateBooking(BookingDetails booking, BookingDateType requestedDateType, Action<string, Booking, bool> callbackAction)
        {
            var requestData = new CreateBookingRequestData
            {
                Booking = booking,
                RequestedDateType = requestedDateType
            };

            var request = new CreateRequest(IsHomeLocation(booking?.Pickup?.Address?.GEOLocation) ? RequestType.NewBooking : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is CreateBookingResponseData responseData)
                {
                    Booking historyBooking;
                    lock (_bookingHistoryLock)
                    {
                        historyBooking = BookingHistory?.AddBooking(responseData.Booking, _customerRealm);
                    }

                    callbackAction?.Invoke(responseData.Message, historyBooking, false);
                }
                else
                {
                    var externalVerificationFailed = response.Result == WebAPIResultCode.ExternalVerificationFailed;
                    if (externalVerificationFailed)
                        AccountReValidationRequired = true;

                    callbackAction?.Invoke(ReplyErrorText(response.ErrorMessage, Resource.String.booking_creation_error), null, externalVerificationFailed);
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(Application.Context.GetString(Resource.String.booking_creation_error), null, false); };
            request.Execute();
        }

        /// <summary>
        /// Changes the tip, price, preferred service and remarks of a booking; a null tip, price or
        /// remark is left as it is. The callback gets the service's message either way.
        /// </summary>
        public void UpdateBooking(Booking booking, TipInfo tip, BookingPrice price, bool isPreferredService, NameIdentifierPair pickupRemark, NameIdentifierPair dropoffRemark, Action<bool, string> callbackAction)
        {
            var requestData = new UpdateBookingRequestData
            {
                Identifier = booking.Identifier,
                Tip = tip,
                Price = price,
                IsPreferredService = isPreferredService,
                PickupRemarks = pickupRemark,
                DropoffRemarks = dropoffRemark
            };

            var request = new Networking.Booking.UpdateRequest(booking.Identifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is UpdateBookingResponseData responseData)
                {
                    booking.Tip = tip ?? booking.Tip;
                    booking.Price = price ?? booking.Price;
                    booking.IsPreferredService = isPreferredService;
                    if (pickupRemark != null && booking.Pickup != null)
                        booking.Pickup.Remark = pickupRemark;
                    if (dropoffRemark != null && booking.Destination != null)
                        booking.Destination.Remark = dropoffRemark;

                    if (responseData.BookingStatus != null)
                        UpdateBookingStatus(booking, responseData.BookingStatus);
                    else
                        StoreBooking(booking);

                    callbackAction?.Invoke(true, string.IsNullOrWhiteSpace(responseData.Message) ? Application.Context.GetString(Resource.String.booking_update_success) : responseData.Message);
                }
                else
                {
                    callbackAction?.Invoke(false, ReplyErrorText(response.ErrorMessage, Resource.String.booking_update_failed));
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.booking_update_failed)); };
            request.Execute();
        }

        /// <summary>
        /// Accepts or rejects the split fare invitation the token names. An accepted booking joins
        /// the history, with statusUpdateHandler listening to it, and goes back to the caller.
        /// </summary>
        public void UpdateBooking(Booking booking, string token, SplitPaymentRequestStatusType status, EventHandler<Booking> statusUpdateHandler, Action<bool, string, Booking> callbackAction)
        {
            var requestData = new UpdateSplitBookingRequestData
            {
                Token = token,
                SplitPaymentRequestStatus = status
            };

            var request = new UpdateSplitPaymentRequest(booking.Identifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                {
                    Booking historyBooking = null;
                    if (status == SplitPaymentRequestStatusType.Accepted)
                    {
                        lock (_bookingHistoryLock)
                        {
                            historyBooking = BookingHistory?.AddSplitBooking(booking, _customerRealm);
                        }

                        if (historyBooking != null && statusUpdateHandler != null)
                            historyBooking.OnStatusUpdate += statusUpdateHandler;
                        CheckForActiveBookingsUpdate();
                    }

                    callbackAction?.Invoke(true, (response.Response as UpdateSplitBookingResponseData)?.Message, historyBooking);
                }
                else
                {
                    callbackAction?.Invoke(false, ReplyErrorText(response.ErrorMessage, Resource.String.split_payment_update_failed), null);
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.split_payment_update_failed), null); };
            request.Execute();
        }

        /// <summary>
        /// The booking's new status comes with the next status check.
        /// </summary>
        public void CancelBooking(BookingIdentifier bookingIdentifier, Action<bool, string> callbackAction)
        {
            var request = new CancelRequest(bookingIdentifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, new CancelBookingRequestData { Identifier = bookingIdentifier }) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                    CheckForActiveBookingsUpdate();

                callbackAction?.Invoke(response.Success, response.Success ? (response.Response as CancelBookingResponseData)?.Message : response.ErrorMessage);
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, null); };
            request.Execute();
        }

        /// <summary>
        /// Gets the service at a location as the home or roaming service details. While the area
        /// stays the same, the details already held come back; forceUpdate always makes new ones.
        /// Entering a new roaming area also gets its operators. When the service cannot be reached
        /// the details already held come back.
        /// </summary>
        public void GetServiceDetails(GEOLocation location, bool forceUpdate, Action<ServiceDetails> callbackAction = null)
        {
            var isHome = IsHomeLocation(location);
            var requestData = new ServiceRequestData
            {
                PickupLocation = location,
                LastRoamingSystemID = _roamingSystemID
            };

            var request = new ServiceRequest(RequestType.Default, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is ServiceResponseData serviceResponse)
                {
                    var serviceDetails = isHome ? HomeServiceDetails : RoamingServiceDetails;
                    var areaChanged = !isHome && string.CompareOrdinal(_roamingSystemID, serviceResponse.RoamingSystemID) != 0;
                    if (forceUpdate || serviceDetails == null || serviceDetails.IsServiced != serviceResponse.IsServiced || areaChanged)
                    {
                        serviceDetails = new ServiceDetails(serviceResponse);
                        if (isHome)
                        {
                            HomeServiceDetails = serviceDetails;
                        }
                        else
                        {
                            RoamingServiceDetails = serviceDetails;
                            _roamingSystemID = serviceResponse.RoamingSystemID;
                            if (areaChanged)
                                GetServiceProviderDetails(false);
                        }
                    }
                }

                callbackAction?.Invoke(isHome ? HomeServiceDetails : RoamingServiceDetails);
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? HomeServiceDetails : RoamingServiceDetails); };
            request.Execute();
        }

        /// <summary>
        /// Asks for the fare of the booking; the request is returned so the caller can cancel it.
        /// </summary>
        public GetServiceEstimateRequest RetrieveServiceEstimate(BookingDetails booking, Action<ServiceEstimateResponseData, GetServiceEstimateRequest> callbackAction)
        {
            var requestData = new ServiceEstimateRequestData
            {
                Booking = new BookingSummary(booking),
                RequestedDateType = booking.RequestedDateType
            };

            var request = new GetServiceEstimateRequest(IsHomeLocation(booking.Pickup?.Address?.GEOLocation) ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            GetServiceEstimateResponse(request, callbackAction);
            return request;
        }

        /// <summary>
        /// The callback gets the vehicles near the location, or null when they could not be had.
        /// </summary>
        public void RetrieveNearestVehicles(GEOLocation location, NameIdentifierPair fleet, NameIdentifierPair carType, Action<GetNearbyVehiclesResponseData> callbackAction)
        {
            var requestData = new GetNearbyVehiclesRequestData
            {
                Fleet = fleet,
                CarType = carType,
                GEOLocation = location
            };

            var request = new GetNearbyVehiclesRequest(IsHomeLocation(location) ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) => { callbackAction?.Invoke(response.Response as GetNearbyVehiclesResponseData); };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(null); };
            request.Execute();
        }

        /// <summary>
        /// Gets the promotion of the home or roaming area of the location, kept in the customer's
        /// store; the callback gets the promotion held for that area.
        /// </summary>
        public void RetrieveCampaignDetials(GEOLocation location, Action<PromotionCampaignDetails> callbackAction)
        {
            var isHome = IsHomeLocation(location);
            PromotionCampaign = PromotionCampaign ?? _customerRealm?.All<PromotionCampaign>().FirstOrDefault();
            var requestData = new GetPromotionCampaignDetailsRequestData
            {
                DataStamp = isHome ? PromotionCampaign?.HomeDataStamp : PromotionCampaign?.RoamingDataStamp,
                GEOLocation = location
            };

            var request = new GetPromotionCampaignDetailsRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetPromotionCampaignDetailsResponseData responseData && responseData.PromotionCampaign != null)
                    ProcessPromotionCampaignDetails(responseData.PromotionCampaign, isHome);

                callbackAction?.Invoke(isHome ? PromotionCampaign?.HomeDetails : PromotionCampaign?.RoamingDetails);
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? PromotionCampaign?.HomeDetails : PromotionCampaign?.RoamingDetails); };
            request.Execute();
        }

        /// <summary>
        /// Gets the current promotions, the customer's own promo codes and the payback credit
        /// status, kept in the customer's store; the callback runs once the reply is applied.
        /// </summary>
        public void RetrievePromoCodes(Action callbackAction)
        {
            var requestData = new GetPromoCodesRequestData
            {
                CurrentPromotionsDataStamp = ActiveBookingPromoCodes?.CurrentPromotionsDataStamp,
                CustomerPromocodesDataStamp = CustomerPromoCodes?.CustomerPromocodesDataStamp,
                PaybackCreditStatusDataStamp = PaybackCredit?.DataStamp
            };

            var request = new GetPromoCodesRequest(RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetPromoCodesResponseData responseData)
                {
                    ProcessActiveBookingPromocodes(responseData.CurrentPromotions);
                    ProcessCustomerPromocodes(responseData.CustomerPromocodes);
                    ProcessPaybackCreditStatus(responseData.PaybackCreditStatus);
                }

                callbackAction?.Invoke();
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(); };
            request.Execute();
        }

        /// <summary>
        /// The callback gets the driver's photo; nothing is called back when there is none.
        /// </summary>
        public void GetDriverPhoto(BookingIdentifier bookingIdentifier, Driver driver, Action<bool, byte[]> callbackAction)
        {
            var requestData = new GetBookingDriverPhotoRequestData
            {
                Identifier = bookingIdentifier,
                DriverIdentifier = driver?.DriverIdentifier
            };

            var request = new GetBookingDriverPhotoRequest(bookingIdentifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Response is byte[] photo)
                    callbackAction?.Invoke(true, photo);
            };
            request.Execute();
        }

        /// <summary>
        /// Invites the mobile numbers to share the fare of the booking; the callback runs when the
        /// service has replied.
        /// </summary>
        public void RequestSplitPayment(BookingIdentifier bookingIdentifier, List<string> mobileNumbers, Action callbackAction)
        {
            var requestData = new SplitPaymentRequestData
            {
                Identifier = bookingIdentifier,
                MobileNumbers = mobileNumbers
            };

            var request = new SplitPaymentsRequest(bookingIdentifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                Booking booking;
                lock (_bookingHistoryLock)
                {
                    booking = BookingHistory?.Bookings?.FirstOrDefault(b => b.Identifier?.Equals(bookingIdentifier) == true);
                }

                if (response.Success && booking != null && response.Response is BookingStatus status)
                    UpdateBookingStatus(booking, status);

                callbackAction?.Invoke();
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(); };
            request.Execute();
        }

        /// <summary>
        /// Shares the live trip with the mobile numbers, which join the booking's tracking
        /// contacts. The callback gets the service's message, or why it failed.
        /// </summary>
        public void AddTrackMyTaxiNumbersForBooking(List<string> mobileNumbers, Booking booking, Action<string> callbackAction)
        {
            var requestData = new TrackMyTaxiLiveBookingPhoneNumberRequestData
            {
                BookingID = Convert.ToInt64(booking.Identifier.Identifier),
                MobileNumbers = mobileNumbers
            };

            var request = new TrackMyTaxiLiveBookingPhoneNumbersRequest(booking.Identifier.IsRoaming ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                {
                    booking.TrackingContactsJson = JsonConvert.SerializeObject(booking.TrackingContacts.Concat(mobileNumbers.Select(mobile => new TrackMyTaxiData { Mobile = mobile })));
                    StoreBooking(booking);
                    callbackAction?.Invoke((response.Response as MessageResponse)?.Message);
                }
                else
                {
                    callbackAction?.Invoke(ReplyErrorText(response.ErrorMessage, Resource.String.failed_to_add_trackmytaxinumbers));
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(Application.Context.GetString(Resource.String.failed_to_add_trackmytaxinumbers)); };
            request.Execute();
        }

        /// <summary>
        /// Gets the booking a split fare invitation names and keeps it as SplitBooking, ready to be
        /// accepted or rejected; then raises the split payment prompt, the one for a fresh logon
        /// when isLogon, with the error when the booking could not be had.
        /// </summary>
        public void RetrieveSplitPaymentBooking(string token, bool isLogon)
        {
            var request = new GetSplitPaymentBookingDetailsRequest(RequestType.HostHome, new SplitPaymentBookingRequestData { Token = token }) { Delegate = this };
            Action<string> prompt = errorMessage =>
            {
                if (isLogon)
                    OnLogonPromptForSplitPaymentBooking?.Invoke(this, errorMessage);
                else
                    OnPromptForSplitPaymentBooking?.Invoke(this, errorMessage);
            };
            request.OnSuccess += (apiRequest, response) =>
            {
                var booking = (response.Response as SplitPaymentBookingResponseData)?.Booking;
                if (response.Success && booking?.BookingStatus != null)
                {
                    booking.IsSplitPayment = booking.BookingStatus.IsSplitPayment;
                    booking.BookingOwner = booking.BookingStatus.BookingOwner;
                    if (booking.BookingStatus.SplitPayments != null)
                        booking.SplitPayments = booking.BookingStatus.SplitPayments;
                    booking.Status = DispatchStatus.Invitation;
                    SplitBooking = booking;
                    prompt(null);
                }
                else
                {
                    prompt(ReplyErrorText(response.ErrorMessage, Resource.String.split_payment_update_failed));
                }
            };
            request.OnFailed += (apiRequest) => { prompt(Application.Context.GetString(Resource.String.split_payment_update_failed)); };
            request.Execute();
        }

        /// <summary>
        /// Books a Ride Pay trip in the taxi with the car number, paid with the card.
        /// </summary>
        public void CreateRidePayBooking(string carNumber, string promoCode, CreditCardRegistration card, Action<string, Booking> callbackAction)
        {
            PayBookingRide(new Booking { VehicleRegistration = carNumber, PromoCode = promoCode }, card, callbackAction);
        }

        #endregion

        #region Customer

        /// <summary>
        /// Saves the home or roaming booking defaults, and the business account when one is given.
        /// The callback gets null, or why it failed.
        /// </summary>
        public void ChangeDefaults(CustomerBookingDefaults bookingDefaults, AccountDetails accountDetails, bool isHome, Action<string> callbackAction)
        {
            var requestData = new ChangeCustomerDefaultsRequestData(bookingDefaults, accountDetails);
            var request = new ChangeDefaultsRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                {
                    if (isHome)
                        HomeBookingDefaults = requestData.BookingDefaults;
                    else
                        RoamingBookingDefaults = requestData.BookingDefaults;

                    if (requestData.Account != null)
                    {
                        AccountDetails = requestData.Account;
                        AccountDetailsChanged?.Invoke(this, EventArgs.Empty);
                    }

                    callbackAction?.Invoke(null);
                }
                else
                {
                    callbackAction?.Invoke(ReplyErrorText(response.ErrorMessage, Resource.String.failed_to_update_defaults));
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(Application.Context.GetString(Resource.String.failed_to_update_defaults)); };
            request.Execute();
        }

        /// <summary>
        /// Saves the customer's details and settings. The callback gets the service's message, or
        /// why it failed.
        /// </summary>
        public void ChangeDetails(CustomerDetailsMain customerDetails, CustomerSettings settings, Action<bool, string> callbackAction)
        {
            var request = new ChangeDetailsRequest(RequestType.HostHome, new ChangeCustomerDetailsRequestData(customerDetails, settings)) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is GetCustomerDetailsResponseData responseData)
                {
                    Customer.Update(responseData.Customer, _appDataRealm);
                    callbackAction?.Invoke(true, responseData.Message);
                }
                else
                {
                    callbackAction?.Invoke(false, ReplyErrorText(response.ErrorMessage, Resource.String.profile_update_failed));
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.profile_update_failed)); };
            request.Execute();
        }

        /// <summary>
        /// The callback gets whether the favourite was deleted, and why not.
        /// </summary>
        public void DeleteFavorite(string identifier, bool isHome, Action<bool, string> callbackAction)
        {
            var request = new DeleteFavouriteRequest(isHome ? RequestType.HostHome : RequestType.HostRoaming, new DeleteFavouriteRequestData { Identifier = identifier }) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is DeleteFavouriteResponseData responseData)
                {
                    ProcessFavorites(responseData.Favourites, isHome);
                    callbackAction?.Invoke(true, null);
                }
                else
                {
                    callbackAction?.Invoke(false, ReplyErrorText(response.ErrorMessage, Resource.String.failed_to_delete_favourite));
                }
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.failed_to_delete_favourite)); };
            request.Execute();
        }

        #endregion
    }
}
