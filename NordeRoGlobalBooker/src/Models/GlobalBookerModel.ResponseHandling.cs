/*
 * Handles web API responses and account requests for the booking model. OnCanProcessResponse
 * checks each response for an invalid session token and, while retries remain, logs in again with
 * the saved email and password or with open-auth login, then re-executes the request.
 * OnCanProcessLogin puts requests that arrive during a login into a locked list, and
 * ProcessDeferredLoginRequests later runs and empties that list. The Process helpers merge server
 * data into cached model objects, saving some through LORRIRIAStorageManager and others in the
 * customer Realm. The remaining public methods each build one request with this model as Delegate,
 * attach success and failure handlers, and report through a callback or by updating stored Realm
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Networking;
using NordeRo.GlobalBooker.Networking.Account;
using NordeRo.GlobalBooker.Networking.AppSession;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Realms;
using Xamarin.Facebook;

namespace NordeRo.GlobalBooker.Models
{
    public partial class GlobalBookerModel : IWebAPIRequest
    {
        /// <summary>
        /// Returning true lets the response be handled normally; false stops it, either because a
        /// re-login will re-execute the request or because session errors have been given up on.
        /// Only InvalidSessionToken responses are inspected. Every other result code falls straight
        /// through to true.
        /// </summary>
        public bool OnCanProcessResponse(WebAPIResponse response, WebAPIRequest request)
        {
            if (response.Result == WebAPIResultCode.InvalidSessionToken)
            {
                // Once _inSessionError is set, every later invalid-token response is dropped at
                // the else branch below. Nothing in this file clears the flag.
                if (!_inSessionError)
                {
                    if (LocalSettings != null)
                    {
                        if (!LocalSettings.OpenAuthLogin &&
                                                (!string.IsNullOrWhiteSpace(Customer?.Email) &&
                         !string.IsNullOrWhiteSpace(LocalSettings?.Password)) ||
                                                LocalSettings.OpenAuthLogin && !string.IsNullOrWhiteSpace(Customer?.Email))
                        {
                            // A null request makes this lifted comparison false, which leads to
                            // the give-up branch. ExecutionCount 0 or 1 allows another login
                            // attempt; 2 or more sets _inSessionError.
                            if (request?.ExecutionCount < 2)
                            {
                                if (LocalSettings.OpenAuthLogin)
                                {
                                    if (AppConfiguration.FacebookLoginEnabled)
                                    {
                                        // A false result means a login is already running and the
                                        // request has been queued, so no second login is started.
                                        if (OnCanProcessLogin(request))
                                        {
                                            AppConfiguration = null;

                                            // The callback re-executes the original request only
                                            // after a successful login; any other login state
                                            // marks the user LoggedOut.
                                            OpenAuthLogin(Customer?.CustomerDetailsMain, null, false, false, (success, loginState, message) =>
                                            {
                                                if (loginState == LoginState.LoggedIn)
                                                {
                                                    request.Execute(true);
                                                }
                                                else
                                                {
                                                    LoginState = LoginState.LoggedOut;
                                                }
                                            });
                                        }

                                        // Returns false whether or not a login was started,
                                        // because the request is either re-executed by the
                                        // callback or waiting in the deferred list.
                                        return false;
                                    }
                                    LoginState = LoginState.LoggedOut;
                                }
                                else
                                {
                                    // Same flow as the open-auth branch, but it logs in again with
                                    // the stored email and password.
                                    if (OnCanProcessLogin(request))
                                    {
                                        AppConfiguration = null;

                                        EmailLogin(Customer?.Email, LocalSettings.Password, false, false, (loginState, message) =>
                                        {
                                            if (loginState == LoginState.LoggedIn)
                                            {
                                                request.Execute(true);
                                            }
                                            else
                                            {
                                                LoginState = LoginState.LoggedOut;
                                            }
                                        });
                                    }

                                    return false;
                                }
                            }
                            else
                            {
                                _inSessionError = true;

                                return false;
                            }
                        }
                        else
                        {
                            LoginState = LoginState.LoggedOut;
                        }
                    }
                    else
                    {
                        LoginState = LoginState.LoggedOut;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when no login is in progress, so the caller may start one. During LoggingIn
        /// or OpenAuthLoggingIn it queues the request for ProcessDeferredLoginRequests and returns
        /// false.
        /// </summary>
        public bool OnCanProcessLogin(WebAPIRequest request)
        {
            if (LoginState != LoginState.LoggingIn && LoginState != LoginState.OpenAuthLoggingIn)
            {
                return true;
            }

            // The lock guards _loginDeferredRequests against callers that add to it at the same
            // time ProcessDeferredLoginRequests drains it.
            lock (_deferredRequestsLock)
            {
                var deferRequest = true;

                // Only the first queued request of the same runtime type is checked. A request is
                // skipped only if that entry also has the same RequestType. For example, two
                // queued-style requests of one class, both HostHome, keep one entry. A HostHome
                // and a HostAlternate of that class both get queued.
                var deferredRequest = _loginDeferredRequests?.FirstOrDefault(pendingRequest => pendingRequest.GetType() == request.GetType());

                if (deferredRequest != null)
                {
                    if (deferredRequest.RequestType == request.RequestType)
                    {
                        deferRequest = false;
                    }
                }

                if (deferRequest)
                {
                    // If the list is null, nothing is queued, yet the method still returns false.
                    _loginDeferredRequests?.Add(request);
                }
            }

            return false;
        }

        private void ProcessDeferredLoginRequests()
        {
            WebAPIRequest[] deferredRequests = null;

            lock (_deferredRequestsLock)
            {
                // A null list makes the lifted comparison false, so the method returns early just
                // as it does for an empty list.
                if (!(_loginDeferredRequests?.Count > 0))
                {
                    return;
                }

                // The list is copied and cleared inside the lock, and the requests are executed
                // outside it. A request that defers itself again during Execute then lands in the
                // fresh list and does not disturb this loop.
                deferredRequests = _loginDeferredRequests.ToArray();
                _loginDeferredRequests.Clear();
            }

            foreach (var deferredRequest in deferredRequests)
            {
                deferredRequest.Execute(false);
            }
        }

        /// <summary>
        /// Creates FavoriteLocations on the first response and merges later ones into it. It raises
        /// FavoritesChanged before saving the result through the storage manager.
        /// </summary>
        private void ProcessFavorites(DataStampedResponse<List<FavoriteLocation>> favorites, bool isHomeFavorites)
        {
            if (FavoriteLocations == null)
            {
                FavoriteLocations = new FavoriteLocations(favorites, isHomeFavorites);
            }
            else
            {
                FavoriteLocations.Update(favorites, isHomeFavorites);
            }

            FavoritesChanged?.Invoke(this, FavoriteLocations);

            LORRIRIAStorageManager.Instance.Set(StorageKeys.FavoriteLocations, FavoriteLocations);
        }

        /// <summary>
        /// Same create-or-update-then-save pattern as favorites, but it raises no change event.
        /// </summary>
        private void ProcessTrackMyTaxiContacts(DataStampedResponse<List<TrackMyTaxiData>> contacts)
        {
            if (TrackMyTaxiContacts == null)
            {
                TrackMyTaxiContacts = new TrackMyTaxiContacts(contacts);
            }
            else
            {
                TrackMyTaxiContacts.Update(contacts);
            }

            LORRIRIAStorageManager.Instance.Set(StorageKeys.TrackMyTaxiNumbers, TrackMyTaxiContacts);
        }

        /// <summary>
        /// The four ProcessCards overloads differ only in the response type passed to the
        /// RegisteredCards constructor or Update. Each one saves the merged cards under the same
        /// storage key.
        /// </summary>
        private void ProcessCards(AddRegisteredCreditCardResponseData cards, bool isHomeCards)
        {
            if (RegisteredCards == null)
            {
                RegisteredCards = new RegisteredCards(cards, isHomeCards);
            }
            else
            {
                RegisteredCards.Update(cards, isHomeCards);
            }

            LORRIRIAStorageManager.Instance.Set(StorageKeys.RegisteredCards, RegisteredCards);
        }
        private void ProcessCards(GetCreditCardsResponseData cards, bool isHomeCards)
        {
            if (RegisteredCards == null)
            {
                RegisteredCards = new RegisteredCards(cards, isHomeCards);
            }
            else
            {
                RegisteredCards.Update(cards, isHomeCards);
            }

            LORRIRIAStorageManager.Instance.Set(StorageKeys.RegisteredCards, RegisteredCards);
        }

        private void ProcessCards(RemoveCreditCardResponseData cards, bool isHomeCards)
        {
            if (RegisteredCards == null)
            {
                RegisteredCards = new RegisteredCards(cards, isHomeCards);
            }
            else
            {
                RegisteredCards.Update(cards, isHomeCards);
            }

            LORRIRIAStorageManager.Instance.Set(StorageKeys.RegisteredCards, RegisteredCards);
        }

        private void ProcessCards(UpdateCreditCardResponseData cards, bool isHomeCards)
        {
            if (RegisteredCards == null)
            {
                RegisteredCards = new RegisteredCards(cards, isHomeCards);
            }
            else
            {
                RegisteredCards.Update(cards, isHomeCards);
            }

            LORRIRIAStorageManager.Instance.Set(StorageKeys.RegisteredCards, RegisteredCards);
        }

        /// <summary>
        /// Realm needs managed objects to be added inside a write transaction, so a new object is
        /// created and added within Write. An existing one receives the realm so its Update can
        /// write its own changes.
        /// </summary>
        private void ProcessActiveBookingPromocodes(DataStampedResponse<List<CurrentPromoCode>> promoCodes)
        {
            if (ActiveBookingPromoCodes == null)
            {
                _customerRealm.Write(() =>
                {
                    ActiveBookingPromoCodes = new ActiveBookingPromoCodes(promoCodes);
                    _customerRealm?.Add(ActiveBookingPromoCodes);
                });
            }
            else
            {
                ActiveBookingPromoCodes.Update(promoCodes, _customerRealm);
            }
        }

        /// <summary>
        /// Same Realm create-or-update pattern as ProcessActiveBookingPromocodes, applied to
        /// customer promo codes.
        /// </summary>
        private void ProcessCustomerPromocodes(DataStampedResponse<List<CustomerPromocode>> promoCodes)
        {
            if (CustomerPromoCodes == null)
            {
                _customerRealm.Write(() =>
                {
                    CustomerPromoCodes = new CustomerPromoCodes(promoCodes);
                    _customerRealm?.Add(CustomerPromoCodes);
                });
            }
            else
            {
                CustomerPromoCodes.Update(promoCodes, _customerRealm);
            }
        }

        /// <summary>
        /// Same Realm create-or-update pattern, for the payback credit status string.
        /// </summary>
        private void ProcessPaybackCreditStatus(DataStampedResponse<string> paybackCreditStatus)
        {
            if (PaybackCredit == null)
            {
                _customerRealm.Write(() =>
                {
                    PaybackCredit = new PaybackCredit(paybackCreditStatus);
                    _customerRealm?.Add(PaybackCredit);
                });
            }
            else
            {
                PaybackCredit.Update(paybackCreditStatus, _customerRealm);
            }
        }

        /// <summary>
        /// Same Realm create-or-update pattern, with the home flag passed to both the constructor
        /// and Update.
        /// </summary>
        private void ProcessPromotionCampaignDetails(DataStampedResponse<PromotionCampaignDetails> promotionCampaignDetails, bool isHomePromotionCampaignDetails)
        {
            if (PromotionCampaign == null)
            {
                _customerRealm.Write(() =>
                {
                    PromotionCampaign = new PromotionCampaign(promotionCampaignDetails, isHomePromotionCampaignDetails);
                    _customerRealm?.Add(PromotionCampaign);
                });
            }
            else
            {
                PromotionCampaign.Update(promotionCampaignDetails, _customerRealm, isHomePromotionCampaignDetails);
            }
        }

        /// <summary>
        /// Does nothing. The methods below report failures through each request's own OnFailed
        /// handler.
        /// </summary>
        public void OnFailWithError(WebAPIRequest request)
        {
        }

        /// <summary>
        /// A name is valid if it keeps the current name of the favorite being edited, or if no
        /// favorite already uses it. For example, with a favorite named "Home" that has identifier
        /// "A1", (" home ", "a1") returns true, ("Home", null) returns false, and ("Work", null)
        /// returns true.
        /// </summary>
        public bool IsValidFavoriteName(string favName, string favIdentifier)
        {
            FavoriteLocation favorite;
            if (!string.IsNullOrWhiteSpace(favIdentifier))
            {
                // Identifiers and names are compared trimmed and uppercased, so case and
                // surrounding spaces are ignored here.
                favorite = Instance.FavoriteLocations?.Favorites?.FirstOrDefault(location => string.CompareOrdinal(favIdentifier?.Trim()?.ToUpper(), location.Identifier?.Trim()?.ToUpper()) == 0);
                if (favorite != null && string.CompareOrdinal(favName?.Trim()?.ToUpper(), favorite?.Name?.Trim()?.ToUpper()) == 0)
                {
                    return true;
                }
            }
            else if (string.IsNullOrWhiteSpace(favName))
            {
                // A blank name with no identifier is rejected. A blank name that comes with an
                // identifier still goes on to the uniqueness check.
                return false;
            }

            // This uniqueness check compares names uppercased but not trimmed. The name is valid
            // only if no favorite matches it.
            favorite = FavoriteLocations?.Favorites?.FirstOrDefault(location => string.CompareOrdinal(favName?.ToUpper(), location?.Name?.ToUpper()) == 0);

            return favorite == null;
        }

        /// <summary>
        /// Reports (true, null) when the server confirms authentication. Otherwise it reports false
        /// with the server's error message, falling back to the account_authentication_failed
        /// string when that message is blank.
        /// </summary>
        public void AuthenticateAccount(AccountDetails account, Action<bool, string> callbackAction)
        {
            var requestData = new AuthenticateAccountRequestData(account);
            var request = new AuthenticateRequest(RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (WebAPIRequest apiRequest, WebAPIResponse response) =>
            {
                // A response that is not an AuthenticateResponse, or a successful one whose
                // payload is not AuthenticateAccountResponseData, invokes no callback.
                if (response is AuthenticateResponse authenticateResponse)
                {
                    if (authenticateResponse.Success)
                    {
                        if (authenticateResponse.Response is AuthenticateAccountResponseData authenticateAccountResponse)
                        {
                            if (authenticateAccountResponse.Authenticated)
                            {
                                callbackAction?.Invoke(true, null);
                            }
                            else
                            {
                                var errorMessage = authenticateResponse.ErrorMessage;
                                if (string.IsNullOrWhiteSpace(errorMessage))
                                {
                                    errorMessage = Application.Context.Resources.GetString(Resource.String.account_authentication_failed);
                                }

                                callbackAction?.Invoke(false, errorMessage);
                            }
                        }
                    }
                    else
                    {
                        var errorMessage = authenticateResponse.ErrorMessage;
                        if (string.IsNullOrWhiteSpace(errorMessage))
                        {
                            errorMessage = Application.Context.Resources.GetString(Resource.String.account_authentication_failed);
                        }

                        callbackAction?.Invoke(false, errorMessage);
                    }
                }
            };
            // Transport-level failures carry no server message, so only the generic resource
            // string is reported.
            request.OnFailed += (WebAPIRequest apirequest) =>
            {
                callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.account_authentication_failed));
            };
            request.Execute();
        }

        /// <summary>
        /// On success the callback gets the required-details payload with a null message. On error
        /// it gets null with a message, using the same fallback string as AuthenticateAccount.
        /// </summary>
        public void GetRequiredDetailsForAccount(AccountDetails account, Action<GetAccountRequiredDetailsResponseData, string> callbackAction)
        {
            var requestData = new GetAccountRequiredDetailsRequestData(account);
            var request = new GetRequiredDetailsRequest(RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (WebAPIRequest apiRequest, WebAPIResponse response) =>
            {
                if (response is GetRequiredDetailsResponse namingRequiredResponse)
                {
                    if (namingRequiredResponse.Success)
                    {
                        if (namingRequiredResponse.Response is GetAccountRequiredDetailsResponseData requiredDetails)
                        {
                            callbackAction?.Invoke(requiredDetails, null);
                        }
                    }
                    else
                    {
                        var errorMessage = namingRequiredResponse.ErrorMessage;
                        if (string.IsNullOrWhiteSpace(errorMessage))
                        {
                            errorMessage = Application.Context.Resources.GetString(Resource.String.account_authentication_failed);
                        }

                        callbackAction?.Invoke(null, errorMessage);
                    }
                }
            };
            request.OnFailed += (WebAPIRequest apiRequest) =>
            {
                callbackAction?.Invoke(null, Application.Context.Resources.GetString(Resource.String.account_authentication_failed));
            };
            request.Execute();
        }

        /// <summary>
        /// The error argument is null on success. Otherwise it holds the server's message or the
        /// change_password_error string.
        /// </summary>
        public void ChangePassword(string currentPassword, string newPassword, Action<string> actionHandler)
        {
            var requestData = new ChangePasswordRequestData
            {
                Password = currentPassword,
                NewPassword = newPassword,
                Username = Customer?.Email
            };
            var request = new ChangePasswordRequest(RequestType.Default, requestData) { Delegate = this };
            request.OnSuccess += (WebAPIRequest apiRequest, WebAPIResponse response) =>
            {
                if (response is ChangePasswordResponse changePasswordResponse)
                {
                    if (changePasswordResponse?.Success == true)
                    {
                        // The new password is saved to LocalSettings only after the server accepts
                        // the change. Realm writes need the transaction, and disposing it without
                        // Commit would discard the change.
                        using (var transaction = _appDataRealm.BeginWrite())
                        {
                            LocalSettings.Password = newPassword?.Clone() as string;

                            transaction.Commit();
                        }

                        actionHandler(null);
                    }
                    else
                    {
                        var errorMessage = Application.Context.GetString(Resource.String.change_password_error);

                        // A non-blank server message replaces the default resource text.
                        if (!string.IsNullOrWhiteSpace(changePasswordResponse?.ErrorMessage))
                        {
                            errorMessage = changePasswordResponse.ErrorMessage;
                        }

                        actionHandler?.Invoke(errorMessage);
                    }
                }
            };
            request.OnFailed += (WebAPIRequest apiRequest) =>
            {
                actionHandler?.Invoke(Application.Context.GetString(Resource.String.change_password_error));
            };
            request.Execute();
        }

        /// <summary>
        /// Sends nothing when DeviceID is blank. The push target and environment are fixed to
        /// Android and Production.
        /// </summary>
        public void ConfigurePushNotifications(PushNotificationInstruction instruction)
        {
            if (!string.IsNullOrWhiteSpace(DeviceID))
            {
                // The device ID is sent as Base64 of its UTF-8 bytes. For example, "abc" becomes
                // the bytes 61 62 63 and then the string "YWJj".
                var devicePushID = System.Text.Encoding.UTF8.GetBytes(DeviceID);

                var requestData = new ConfigurePushNotificationsRequestData
                {
                    Instruction = instruction,
                    Context = System.Convert.ToBase64String(devicePushID),
                    PushTarget = PushTarget.Android,
                    PushEnvironment = PushEnvironment.Production,
                    ThirdPartyDeviceID = ThirdPartyDeviceID
                };
                var request = new ConfigurePushNotificationsRequest(RequestType.HostHome, requestData) { Delegate = this };
                // Both handlers are empty, so the outcome of the request is ignored.
                request.OnSuccess += (WebAPIRequest apiRequest, WebAPIResponse response) =>
                {
                };
                request.OnFailed += (WebAPIRequest apiRequest) =>
                {
                };
                request.Execute();
            }
        }

        /// <summary>
        /// First loads any cached configuration for this host from the app-data Realm, then asks
        /// the server for a fresh copy and merges it. isHome chooses between the Home and Roaming
        /// properties and between the HostHome and HostAlternate request types.
        /// </summary>
        public void RetrieveHostConfiguration(bool isHome)
        {
            var hostConfiguration = _appDataRealm.All<HostConfiguration>().FirstOrDefault(hc => hc.IsHome == isHome);
            // If nothing is cached, the property keeps whatever value it already had. That value
            // decides below whether a new object is created or the existing one is updated.
            if (hostConfiguration != null)
            {
                if (isHome)
                {
                    HostConfigurationHome = hostConfiguration;
                }
                else
                {
                    HostConfigurationRoaming = hostConfiguration;
                }
            }

            // The fleet data stamp comes from the configuration loaded above and is null when none
            // exists yet.
            var requestData = new GetHostConfigurationRequestData
            {
                FleetsDataStamp = isHome ? HostConfigurationHome?.FleetDataStamp:HostConfigurationRoaming?.FleetDataStamp
            };

            var request = new GetHostConfigurationRequest(isHome? RequestType.HostHome : RequestType.HostAlternate, requestData) { Delegate = this };
            request.OnSuccess += (WebAPIRequest apiRequest, WebAPIResponse response) =>
            {
                var getHostConfigurationResponse = response as GetHostConfigurationResponse;
                if (getHostConfigurationResponse?.Success == true)
                {
                    if (getHostConfigurationResponse.Response is GetHostConfigurationResponseData getHostConfigurationResponseData)
                    {
                        if (isHome)
                        {
                            if (HostConfigurationHome == null)
                            {
                                // A first-time configuration is created unmanaged and then added
                                // to the Realm inside a write transaction. An existing one updates
                                // itself through the realm passed to Update.
                                HostConfigurationHome = new HostConfiguration(getHostConfigurationResponseData, true);

                                _appDataRealm.Write(() => { _appDataRealm.Add(HostConfigurationHome); });
                            }
                            else
                            {
                                HostConfigurationHome.Update(getHostConfigurationResponseData, _appDataRealm);
                            }
                        }
                        else
                        {
                            if (HostConfigurationRoaming == null)
                            {
                                HostConfigurationRoaming = new HostConfiguration(getHostConfigurationResponseData, false);

                                _appDataRealm.Write(() => { _appDataRealm.Add(HostConfigurationRoaming); });
                            }
                            else
                            {
                                HostConfigurationRoaming.Update(getHostConfigurationResponseData, _appDataRealm);
                            }
                        }
                    }
                }
            };
            // Failures are ignored, so any cached configuration loaded above stays in use.
            request.OnFailed += (WebAPIRequest apiRequest) =>
            {
            };
            request.Execute();
        }
    }
}
