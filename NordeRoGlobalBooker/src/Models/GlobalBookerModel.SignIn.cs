/*
 * Runs the sign-up, verification, login and ride-pay booking calls for the shared model. Each
 * method builds request data, wraps it in a request whose Delegate is the model, attaches
 * OnSuccess and OnFailed handlers, then executes it. On success the handlers copy server data into
 * the Realm-stored Customer, RemoteSettings, TaxiCompany and LocalSettings the model holds, set
 * LoginSessionToken and LoginState, and answer through the caller's callback. The two login paths
 * open the per-customer realm before reading BookingHistory, and both they and PayBookingRide
 * touch BookingHistory only under _bookingHistoryLock. Login needs AppConfiguration: when it is
 * missing, the method fetches it and calls itself again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using NordeRo.GlobalBooker.BusinessLogic;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Networking;
using NordeRo.GlobalBooker.Networking.AppSession;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Networking.Registration;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;
using Realms;
using Exception = System.Exception;

namespace NordeRo.GlobalBooker.Models
{
    public partial class GlobalBookerModel : IWebAPIRequest
    {
        /// <summary>
        /// Holds a lazily built model; the constructor runs only on the first read of Lazy.Value,
        /// and the default Lazy&lt;T&gt; mode makes that first creation thread-safe.
        /// </summary>
        static readonly Lazy<GlobalBookerModel> Lazy = new Lazy<GlobalBookerModel>(() => new GlobalBookerModel());

        /// <summary>
        /// The callback receives, in order: success, the joined server messages or an error text,
        /// the stored Customer, whether verification text is enabled, the verification text, the
        /// default payment gateway settings, the payment methods, and the flag
        /// RetrieveBookingDefaults hands back.
        /// </summary>
        public void RegisterCustomer(CustomerDetailsMain customerDetails, string password, string promocode, Action<bool, string, Customer, bool, string, PaymentGatewaySettings, IList<BookingPaymentMethod>, bool> callbackAction)
        {
            var requestData = new RegisterCustomerRequestData
            {
                Customer = customerDetails,
                Password = password,
                PromoCode = promocode
            };

            var request = new RegisterCustomerRequest(RequestType.Default, requestData)
            {
                Delegate = this,
                SendWhenLoggedOut = true
            };

            request.OnSuccess += (apiRequest, response) =>
            {
                // Locals start empty so the failure paths can pass them on unchanged; only a
                // successful RegisterCustomerResponseData fills them.
                var alertMessage = string.Empty;
                var respVerificationText = string.Empty;
                PaymentGatewaySettings paymentGatewaySettings = null;
                IList<BookingPaymentMethod> paymentTypes = null;
                var doVerify = false;

                // A response of any other type is handled like a failed one: the server's
                // ErrorMessage, or the server_error string when that is blank.
                if (response is RegisterCustomerResponse registerResponse)
                {
                    if (registerResponse.Success)
                    {
                        // If Success is true but the payload is of another type, nothing is
                        // stored, alertMessage stays empty and the callback below still runs with
                        // the current Customer and null payment data.
                        if (registerResponse.Response is RegisterCustomerResponseData customerData)
                        {
                            doVerify = customerData.IsVerificationTextEnabled;
                            // Any kept Customer is deleted from the realm and cleared, so the null
                            // check further down takes its first branch and builds a fresh
                            // Customer from the server record.
                            if (Customer != null)
                            {
                                using (var transaction = _appDataRealm.BeginWrite())
                                {
                                    _appDataRealm.Remove(Customer);
                                    transaction.Commit();
                                    Customer = null;
                                }
                            }

                            // Open-auth customers get the provider type and user ID from the
                            // caller's details and turn on auto-login with no password. Other
                            // customers have their password saved instead. Changes to the managed
                            // LocalSettings object must sit inside a write transaction and are
                            // kept only once Commit runs.
                            if (customerData.Customer.IsOpenAuthCustomer)
                            {
                                customerData.Customer.OAuthProviderType = customerDetails.OAuthProviderType;
                                customerData.Customer.OAuthProviderUserID =
                                    customerDetails.OAuthProviderUserID?.Clone() as string;
                                using (var transaction = _appDataRealm.BeginWrite())
                                {
                                    LocalSettings.EnableAutoLogin = true;
                                    LocalSettings.OpenAuthLogin = true;
                                    transaction.Commit();
                                }
                            }
                            else
                            {
                                using (var transaction = _appDataRealm.BeginWrite())
                                {
                                    LocalSettings.Password = password?.Clone() as string;
                                    LocalSettings.OpenAuthLogin = false;
                                    transaction.Commit();
                                }
                            }

                            if (Customer == null)
                            {
                                Customer = new Customer(customerData.Customer);
                                _appDataRealm.Write(() => { _appDataRealm.Add(Customer, false); });
                            }
                            else
                            {
                                Customer.Update(customerData.Customer, _appDataRealm);
                            }

                            // With no settings kept, a clone of the server copy is added;
                            // otherwise the server copy is merged into the managed object through
                            // Update, and a null server copy leaves it as it is.
                            if (RemoteSettings == null)
                            {
                                RemoteSettings = customerData.RemoteSettings?.Clone() as DefaultAppSettings;
                                _appDataRealm.Write(() => { _appDataRealm.Add(RemoteSettings, false); });
                            }
                            else if (customerData.RemoteSettings != null)
                            {
                                RemoteSettings.Update(customerData.RemoteSettings, _appDataRealm);
                            }

                            // Same create-or-merge rule as RemoteSettings, applied to the taxi
                            // company details.
                            if (TaxiCompany == null)
                            {
                                TaxiCompany = customerData.TaxiCompany?.Clone() as TaxiCompanyDetails;
                                _appDataRealm.Write(() => { _appDataRealm.Add<TaxiCompanyDetails>(TaxiCompany, false); });
                            }
                            else if (customerData.TaxiCompany != null)
                            {
                                TaxiCompany.Update(customerData.TaxiCompany, _appDataRealm);
                            }

                            LoginSessionToken = customerData.SessionToken?.Clone() as string;

                            paymentGatewaySettings = customerData.DefaultPaymentGatewaySettings?.Clone() as PaymentGatewaySettings;
                            paymentTypes = customerData?.PaymentMethods;
                            // Messages are joined with "\n\r", so ["A", "B"] gives "A\n\rB". A
                            // blank first entry is replaced by the next one: [" ", "B"] gives "B".
                            if (response.Messages?.Length > 0)
                            {
                                foreach (var message in response.Messages)
                                    alertMessage = string.IsNullOrWhiteSpace(alertMessage)
                                        ? message
                                        : alertMessage + "\n\r" + message;
                            }
                        }
                    }
                    else
                    {
                        // A failed register response shows the server's error text, or the
                        // server_error resource when that text is blank.
                        if (string.IsNullOrWhiteSpace(response.ErrorMessage))
                            alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                        else
                            alertMessage = response.ErrorMessage?.Clone() as string;
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(response.ErrorMessage))
                        alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                    else
                        alertMessage = response.ErrorMessage?.Clone() as string;
                }

                // On success the callback waits for RetrieveBookingDefaults, and the boolean it
                // hands back becomes the callback's last argument.
                if (response.Success)
                {
                    RetrieveBookingDefaults(updatePaymentMethod =>
                    {
                        callbackAction?.Invoke(response.Success, alertMessage, response.Success ? Customer : null, doVerify, respVerificationText, paymentGatewaySettings, paymentTypes, updatePaymentMethod);
                    });
                }
                else
                {
                    // Failure passes only the message; every data argument is null or false.
                    callbackAction?.Invoke(false, alertMessage, null, false, null, null, null, false);
                }
            };

            // When the request itself fails, the callback gets no message, so the caller must
            // supply its own text.
            request.OnFailed += (apiRequest) =>
            {
                callbackAction?.Invoke(false, null, null, false, null, null, null, false);
            };

            request.Execute(true);
        }

        /// <summary>
        /// Calls back (true, null) on success; every failure path carries a message, which falls
        /// back to please_retry_again.
        /// </summary>
        public void ResendVerification(string email, VerificationType verificationType, Action<bool, string> callbackAction)
        {
            var requestData = new ResendVerificationRequestData
            {
                Email = email?.Clone() as string,
                Type = verificationType
            };

            var request = new ResendVerificationRequest(RequestType.Default, requestData)
            {
                Delegate = this,
                SendWhenLoggedOut = true
            };

            request.OnSuccess += (apiRequest, response) =>
            {
                var alertMessage = string.Empty;
                // This handler calls back only for a ResendVerificationResponse.
                if (response is ResendVerificationResponse resendVerificationResponse)
                {
                    if (resendVerificationResponse.Success)
                    {
                        // A successful response without a ResendVerificationResponseData payload
                        // is still reported as a failure, asking the user to retry.
                        if (resendVerificationResponse.Response is ResendVerificationResponseData)
                        {
                            callbackAction?.Invoke(true, null);
                        }
                        else
                        {
                            callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.please_retry_again));
                        }
                    }
                    else
                    {
                        callbackAction?.Invoke(false, !string.IsNullOrWhiteSpace(response.ErrorMessage)
                            ? response.ErrorMessage
                                    : Application.Context.Resources.GetString(Resource.String
                                .please_retry_again));
                    }
                }
            };

            request.OnFailed += (apiRequest) =>
            {
                callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.please_retry_again));
            };

            request.Execute(true);
        }

        /// <summary>
        /// The callback gets the stored Customer on success, or null on failure, together with the
        /// server message or an error text.
        /// </summary>
        public void VerifyCustomer(string email, VerificationType verificationType, string verificationText, Action<Customer, string> callbackAction)
        {
            // Email and entered text are sent as copies, with a new DeviceIdentifier attached.
            var requestData = new VerifyCustomerRequestData
            {
                Email = email?.Clone() as string,
                Type = verificationType,
                EnteredVerificationText = verificationText?.Clone() as string,
                Device = new DeviceIdentifier()
            };

            var request = new VerifyCustomerRequest(RequestType.Default, requestData)
            {
                Delegate = this,
                SendWhenLoggedOut = true
            };

            request.OnSuccess += (apiRequest, response) =>
            {
                var alertMessage = string.Empty;
                if (response is VerifyCustomerResponse verifyCustomerResponse)
                {
                    if (verifyCustomerResponse.Success)
                    {
                        if (verifyCustomerResponse.Response is VerifyCustomerResponseData verifyResponse)
                        {
                            alertMessage = verifyResponse.Message?.Clone() as string;

                            // With no kept Customer, the verified record is added as a new one.
                            if (Customer == null)
                            {
                                Customer = new Customer(verifyResponse.Customer);
                                _appDataRealm.Write(() => { _appDataRealm.Add(Customer, false); });
                            }
                            else
                            {
                                // The kept Customer is updated for a non-open-auth record, or for
                                // an open-auth record that has an OAuthProviderUserID. An
                                // open-auth record with a blank ID leaves the stored Customer as
                                // it is. So (open-auth, "x") updates, (not open-auth, any)
                                // updates, and (open-auth, "") skips.
                                if ((verifyResponse.Customer.IsOpenAuthCustomer &&
                                     !string.IsNullOrWhiteSpace(verifyResponse.Customer.OAuthProviderUserID)) || !verifyResponse.Customer.IsOpenAuthCustomer)
                                {
                                    Customer.Update(verifyResponse.Customer, _appDataRealm);
                                }
                            }
                        }
                    }
                    else
                    {
                        // On failure the message is the server's error text, or server_error when
                        // that text is blank.
                        if (string.IsNullOrWhiteSpace(response?.ErrorMessage))
                            alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                        else
                            alertMessage = response?.ErrorMessage?.Clone() as string;
                    }

                    // Customer goes to the callback only when Success is true. A successful
                    // response whose payload is of another type still passes the current Customer
                    // with an empty message. Responses that are not a VerifyCustomerResponse get
                    // no callback from this handler.
                    callbackAction?.Invoke(response.Success ? Customer : null, alertMessage);
                }
            };

            request.OnFailed += (apiRequest) =>
            {
                callbackAction?.Invoke(null, Application.Context.Resources.GetString(Resource.String
                    .please_retry_again));
            };

            request.Execute(true);
        }

        /// <summary>
        /// checkForRegistration decides whether an InvalidOpenAuthUser result becomes
        /// IsNotRegistered. clearSplitPaymentToken drops any stored SplitPaymentToken on success.
        /// The callback gets the success flag, the resulting LoginState and a message.
        /// </summary>
        public void OpenAuthLogin(CustomerDetailsMain customerDetails, string promocode, bool checkForRegistration, bool clearSplitPaymentToken, Action<bool, LoginState, string> callbackAction)
        {
            // The ApiSettings ask for encryption of the request and the response and for
            // protection of the login session token.
            var loginRequestData = new OpenAuthLoginRequestData
            {
                Customer = customerDetails,
                PromoCode = promocode,
                ApiSettings = new ApiCallSettings { UseCryptoForResponse = true, UseCryptoForRequest = true, ProtectLoginSessionToken = true }
            };

            var request = new OpenAuthLoginRequest(RequestType.Login, loginRequestData)
            {
                Delegate = this,
            };

            request.OnSuccess += (apiRequest, response) =>
            {
                var loginResponse = response as OpenAuthLoginResponse;
                var alertMessage = string.Empty;

                if (loginResponse?.Success == true)
                {
                    if (loginResponse?.Response is OpenAuthLoginResponseData loginResponseData)
                    {
                        if (clearSplitPaymentToken)
                        {
                            SplitPaymentToken = null;
                        }

                        // The server's customer record takes the provider ID and type from the
                        // caller's details, so the stored Customer keeps them for later logins.
                        loginResponseData.Customer.OAuthProviderUserID = customerDetails.OAuthProviderUserID;
                        loginResponseData.Customer.OAuthProviderType = customerDetails.OAuthProviderType;

                        // The per-customer realm has to be opened here, before the BookingHistory
                        // lookup below reads _customerRealm.
                        InitializeCustomerRealm(loginResponseData.Customer.CustomerID);

                        LoginSessionToken = loginResponseData.SessionToken;

                        // Another customer than the one kept: it goes first, as at registration,
                        // since Update keeps the CustomerID (the primary key).
                        if (Customer != null && Customer.CustomerID != loginResponseData.Customer.CustomerID)
                        {
                            _appDataRealm.Write(() => _appDataRealm.Remove(Customer));
                            Customer = null;
                        }

                        if (Customer == null)
                        {
                            Customer = new Customer(loginResponseData.Customer);
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(Customer, false);
                            });
                        }
                        else
                        {
                            Customer.Update(loginResponseData.Customer, _appDataRealm);
                        }

                        if (RemoteSettings == null)
                        {
                            RemoteSettings = loginResponseData.RemoteSettings?.Clone() as DefaultAppSettings;
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(RemoteSettings, false);
                            });
                        }
                        else if (loginResponseData.RemoteSettings != null)
                        {
                            RemoteSettings.Update(loginResponseData.RemoteSettings, _appDataRealm);
                        }

                        // Records this as an open-auth login: password blanked, auto-login on. A
                        // LocalSettings object is created when none is kept; otherwise the managed
                        // one is changed inside a transaction.
                        if (LocalSettings == null)
                        {
                            LocalSettings = new LocalSettings
                            {
                                OpenAuthLogin = true,
                                Password = string.Empty,
                                EnableAutoLogin = true
                            };
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(LocalSettings, false);
                            });
                        }
                        else
                        {
                            using (var transaction = _appDataRealm.BeginWrite())
                            {
                                LocalSettings.OpenAuthLogin = true;
                                LocalSettings.Password = string.Empty;
                                LocalSettings.EnableAutoLogin = true;
                                transaction.Commit();
                            }
                        }

                        // The lock keeps the history from being swapped while PayBookingRide reads
                        // or adds bookings. The history is looked up by the CustomerID primary
                        // key: when found it is Intialize'd with the customer realm, otherwise a
                        // new one is added. If _customerRealm is null, the new history exists only
                        // in memory.
                        lock (_bookingHistoryLock)
                        {
                            BookingHistory = _customerRealm?.Find<BookingHistory>(Customer.CustomerID);
                            if (BookingHistory == null)
                            {
                                BookingHistory = new BookingHistory
                                {
                                    CustomerID = Customer?.CustomerID?.Clone() as string
                                };

                                _customerRealm?.Write(() =>
                                {
                                    _customerRealm?.Add(BookingHistory, false);
                                });
                            }
                            else
                            {
                                BookingHistory.Intialize(_customerRealm);
                            }
                        }

                        // Only a verified customer becomes LoggedIn, and only after that state is
                        // set is ProcessDeferredLoginRequests called. An unverified one is left
                        // InRegistration.
                        if (Customer.IsVerified)
                        {
                            LoginState = LoginState.LoggedIn;
                            ProcessDeferredLoginRequests();
                        }
                        else
                        {
                            LoginState = LoginState.InRegistration;
                        }
                    }
                    else
                    {
                        // A successful response without login data counts as a server error and
                        // logs the user out.
                        alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                        LoginState = LoginState.LoggedOut;
                    }
                }
                else
                {
                    // The message starts as server_error and is replaced by the server's
                    // ErrorMessage, or else by its ResultText, which may itself be null.
                    alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                    if (response != null)
                    {
                        if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
                        {
                            alertMessage = response?.ErrorMessage?.Clone() as string;
                        }
                        else
                        {
                            alertMessage = response?.ResultText?.Clone() as string;
                        }

                        // Only when checkForRegistration is true and the result is
                        // InvalidOpenAuthUser does the state become IsNotRegistered; every other
                        // failure gives LoggedOut. For example, (true, InvalidOpenAuthUser) gives
                        // IsNotRegistered, and (false, InvalidOpenAuthUser) gives LoggedOut.
                        LoginState = checkForRegistration ?
                                        response.Result == WebAPIResultCode.InvalidOpenAuthUser ?
                                            LoginState.IsNotRegistered :
                                            LoginState.LoggedOut :
                                     LoginState.LoggedOut;
                    }
                    else
                    {
                        LoginState = LoginState.LoggedOut;
                    }
                }
                // A null response reports false.
                callbackAction?.Invoke(response?.Success ?? false, LoginState, alertMessage);
            };

            request.OnFailed += (apiRequest) =>
            {
                // A failed request logs the user out and reports unable_to_login.
                LoginState = LoginState.LoggedOut;
                callbackAction?.Invoke(false, LoginState, Application.Context.Resources.GetString(Resource.String.unable_to_login));
            };

            // With no AppConfiguration the login waits for GetAppConfiguration and then calls
            // itself with the same arguments. If the configuration is still missing, it reports
            // LoggedOut instead, so at most one extra call is made.
            if (AppConfiguration != null)
                request.Execute(true);
            else
            {
                GetAppConfiguration(appConfiguration =>
                {
                    if (AppConfiguration != null)
                        OpenAuthLogin(customerDetails, promocode, checkForRegistration, clearSplitPaymentToken, callbackAction);
                    else
                    {
                        LoginState = LoginState.LoggedOut;
                        callbackAction?.Invoke(false, LoginState,
                            Application.Context.Resources.GetString(Resource.String.unable_to_login));
                    }
                });
            }
        }

        /// <summary>
        /// Behaves like OpenAuthLogin, but with a user name and password. isAutoLogin turns a
        /// rejected login into LoggedOut rather than InvalidEmailPassword.
        /// </summary>
        public void EmailLogin(string userName, string password, bool isAutoLogin, bool clearSplitPaymentToken,
            Action<LoginState, string> callbackAction)
        {
            // Recent bookings and all SQLite rows are deleted before the request is sent, whatever
            // its outcome, and again when the method reruns after fetching AppConfiguration.
            RemoveRecentBookings();

            SQLiteHelper.DeleteAll();

            var loginRequestData = new LoginRequestData
            {
                Password = password?.Clone() as string,
                UserName = userName?.Clone() as string,
                ApiSettings = new ApiCallSettings
                {
                    UseCryptoForResponse = true,
                    UseCryptoForRequest = true,
                    ProtectLoginSessionToken = true
                }
            };
            var loginRequest = new LoginRequest(RequestType.Login, loginRequestData)
            {
                Delegate = this
            };
            loginRequest.OnSuccess += (apiRequest, response) =>
            {
                var loginResponse = response as LoginResponse;
                var alertMessage = string.Empty;

                if (loginResponse?.Success == true)
                {
                    if (loginResponse.Response is LoginResponseData loginResponseData)
                    {
                        if (clearSplitPaymentToken)
                        {
                            SplitPaymentToken = null;
                        }
                        // The customer realm must be opened before the BookingHistory lookup below
                        // uses _customerRealm.
                        InitializeCustomerRealm(loginResponseData.Customer.CustomerID);

                        LoginSessionToken = loginResponseData.SessionToken;

                        // Another customer than the one kept: it goes first, as at registration,
                        // since Update keeps the CustomerID (the primary key).
                        if (Customer != null && Customer.CustomerID != loginResponseData.Customer.CustomerID)
                        {
                            _appDataRealm.Write(() => _appDataRealm.Remove(Customer));
                            Customer = null;
                        }

                        if (Customer == null)
                        {
                            Customer = new Customer(loginResponseData.Customer);
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(Customer, false);
                            });
                        }
                        else
                        {
                            Customer.Update(loginResponseData.Customer, _appDataRealm);
                        }

                        if (RemoteSettings == null)
                        {
                            RemoteSettings = loginResponseData.RemoteSettings?.Clone() as DefaultAppSettings;
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(RemoteSettings, false);
                            });
                        }
                        else if (loginResponseData.RemoteSettings != null)
                        {
                            RemoteSettings.Update(loginResponseData.RemoteSettings, _appDataRealm);
                        }

                        // Records an email login: the password is saved for auto-login and
                        // OpenAuthLogin is cleared, on a new or on the existing LocalSettings
                        // object.
                        if (LocalSettings == null)
                        {
                            LocalSettings = new LocalSettings
                            {
                                OpenAuthLogin = false,
                                Password = password?.Clone() as string,
                                EnableAutoLogin = true
                            };
                            _appDataRealm.Write(() =>
                            {
                                _appDataRealm.Add(LocalSettings, false);
                            });
                        }
                        else
                        {
                            using (var transaction = _appDataRealm.BeginWrite())
                            {
                                LocalSettings.OpenAuthLogin = false;
                                LocalSettings.Password = password?.Clone() as string;
                                LocalSettings.EnableAutoLogin = true;
                                transaction.Commit();
                            }
                        }

                        // Same locked lookup as in OpenAuthLogin: a history found by CustomerID is
                        // Intialize'd, otherwise a new one is added to the customer realm.
                        lock (_bookingHistoryLock)
                        {
                            BookingHistory = _customerRealm?.Find<BookingHistory>(Customer.CustomerID);
                            if (BookingHistory == null)
                            {
                                BookingHistory = new BookingHistory
                                {
                                    CustomerID = Customer?.CustomerID?.Clone() as string
                                };

                                _customerRealm?.Write(() =>
                                {
                                    _customerRealm?.Add(BookingHistory, false);
                                });
                            }
                            else
                            {
                                BookingHistory.Intialize(_customerRealm);
                            }
                        }

                        // A verified customer becomes LoggedIn before ProcessDeferredLoginRequests
                        // runs; an unverified one stays InRegistration.
                        if (Customer.IsVerified)
                        {
                            LoginState = LoginState.LoggedIn;
                            ProcessDeferredLoginRequests();
                        }
                        else
                        {
                            LoginState = LoginState.InRegistration;
                        }
                    }
                    else
                    {
                        alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                        LoginState = LoginState.LoggedOut;
                    }
                }
                else
                {
                    // The message falls back from server_error to the server's ErrorMessage, then
                    // to ResultText.
                    alertMessage = Application.Context.Resources.GetString(Resource.String.server_error);
                    if (response != null)
                    {
                        if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
                        {
                            alertMessage = response?.ErrorMessage?.Clone() as string;
                        }
                        else
                        {
                            alertMessage = response?.ResultText?.Clone() as string;
                        }
                        // An automatic login that is rejected logs out quietly, while a typed-in
                        // one reports InvalidEmailPassword. A null response always gives
                        // LoggedOut.
                        LoginState = isAutoLogin ? LoginState.LoggedOut : LoginState.InvalidEmailPassword;
                    }
                    else
                    {
                        LoginState = LoginState.LoggedOut;
                    }
                }

                callbackAction?.Invoke(LoginState, alertMessage);
            };
            loginRequest.OnFailed += (apiRequest) =>
           {
               // A failed request logs the user out and reports unable_to_login.
               LoginState = LoginState.LoggedOut;
               callbackAction?.Invoke(LoginState, Application.Context.Resources.GetString(Resource.String.unable_to_login));
           };

            // With no AppConfiguration the method fetches it and reruns itself. If it is still
            // missing, it reports LoggedOut with unable_to_login.
            if (AppConfiguration != null)
                loginRequest.Execute();
            else
            {
                GetAppConfiguration(appConfiguration =>
                {
                    if (AppConfiguration != null)
                        EmailLogin(userName, password, isAutoLogin, clearSplitPaymentToken, callbackAction);
                    else
                    {
                        LoginState = LoginState.LoggedOut;
                        callbackAction?.Invoke(LoginState,
                            Application.Context.Resources.GetString(Resource.String.unable_to_login));
                    }
                });
            }
        }

        /// <summary>
        /// Pay after ride with new card
        /// </summary>
        public void PayBookingRide(Booking booking, CreditCardRegistration card, Action<string, Booking> callbackAction)
        {
            // Vehicle registration and promo code come from the booking, so a null booking sends
            // both as null. Only the new card is sent as given.
            var bookingData = new CreateRidePayBookingRequestData
            {
                CarInfo = booking?.VehicleRegistration,
                PromoCode = booking?.PromoCode,
                Card = card
            };

            var request = new CreateRidePayBookingRequest(RequestType.NewBooking, bookingData)
            {
                Delegate = this
            };

            // The callback receives a message and the updated history booking, or an error message
            // and null.
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response is CreateRidePayBookingResponse createBookingResponse)
                {
                    if (response.Success)
                    {
                        if (createBookingResponse.Response is CreateRidePayBookingResponseData responseData)
                        {
                            Booking historyBooking = null;

                            // The matching active booking is found and changed under the history
                            // lock, so no login can replace BookingHistory meanwhile.
                            lock (_bookingHistoryLock)
                            {
                                // Bookings are matched on Identifier equality; if the response has
                                // no booking, nothing matches and the else branch below runs.
                                historyBooking = BookingHistory?.ActiveBookings?.FirstOrDefault(b => b.Identifier?.Equals(responseData.Booking?.Identifier) == true);

                                if (historyBooking != null)
                                {
                                    // The in-memory booking takes the card, security code, card
                                    // payment, status and status text. A JSON snapshot of it is
                                    // then written to the stored row whose BkIdentifier equals its
                                    // Identifier.Identifier.
                                    historyBooking.Card = card?.Clone() as CreditCardRegistration;
                                    historyBooking.RCCISecurityCode = responseData.Booking.RCCISecurityCode?.Clone() as string;
                                    historyBooking.PaymentMethod = BookingPaymentMethod.Card;
                                    historyBooking.Status = responseData.Booking.Status;
                                    historyBooking.StatusText = responseData.Booking?.StatusText?.Clone() as string;
                                    var frozenBooking = new FrozenBooking(historyBooking) { };
                                    // A failed write is printed and swallowed, so the callback
                                    // still runs with the changed in-memory booking.
                                    try
                                    {
                                        var dbBooking =
                                            _customerRealm.All<Booking>().FirstOrDefault(b => b.BkIdentifier == historyBooking.Identifier.Identifier);
                                        if (dbBooking != null)
                                        {
                                            using (var transaction = _customerRealm.BeginWrite())
                                            {
                                                dbBooking.FrozenBooking = JsonConvert.SerializeObject(frozenBooking);
                                                dbBooking.Status = responseData.Booking.Status;
                                                transaction.Commit();
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e);
                                    }
                                }
                                else
                                {
                                    // A booking not yet in the history is added from the response
                                    // and becomes the one returned.
                                    historyBooking = BookingHistory?.AddBooking(responseData.Booking, _customerRealm);
                                }
                            }
                            // Blank messages are skipped and the others joined with "\n\r", so ["
                            // ", "A", "B"] gives "A\n\rB". With no messages at all, the Message of
                            // a CreateBookingResponseData payload is used when it has text.
                            var message = string.Empty;
                            if (response.Messages?.Length > 0)
                            {
                                var messageBuilder = new System.Text.StringBuilder();
                                foreach (var strMsg in response.Messages)
                                {
                                    if (!string.IsNullOrWhiteSpace(strMsg))
                                        messageBuilder.Append(!string.IsNullOrWhiteSpace(messageBuilder.ToString()) ? "\n\r" + strMsg : strMsg);
                                }

                                if (!string.IsNullOrWhiteSpace(messageBuilder?.ToString()))
                                    message = messageBuilder.ToString();
                            }
                            else if (!string.IsNullOrWhiteSpace((response.Response as CreateBookingResponseData)?.Message))
                                message = ((CreateBookingResponseData)response.Response)?.Message;
                            callbackAction?.Invoke(message, historyBooking);
                        }
                    }
                    else
                    {
                        // The server's error text is preferred over the generic
                        // ridepay_booking_creation_error resource.
                        var message = Application.Context.Resources.GetString(Resource.String.ridepay_booking_creation_error);
                        if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                        {
                            message = response.ErrorMessage;
                        }
                        callbackAction?.Invoke(message, null);
                    }
                }
            };

            request.OnFailed += (apiRequest) =>
            {
                // A failed request gets the generic booking error and no booking.
                callbackAction?.Invoke(Application.Context.Resources.GetString(Resource.String.ridepay_booking_creation_error), null);
            };

            request.Execute();
        }

        /// <summary>
        /// The caller builds the request; this method attaches the success handler and executes it.
        /// The callback also gets the request, so the caller can tell which estimate came back.
        /// </summary>
        public void GetServiceEstimateResponse(GetServiceEstimateRequest request, Action<ServiceEstimateResponseData, GetServiceEstimateRequest> callbackAction)
        {
            // The callback runs only for a successful GetServiceEstimateResponse carrying
            // ServiceEstimateResponseData. Since no OnFailed handler is attached, failures reach
            // no callback.
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response is GetServiceEstimateResponse serviceEstimateResponse)
                {
                    if (response.Success)
                    {
                        if (serviceEstimateResponse.Response is ServiceEstimateResponseData responseData)
                        {
                            callbackAction?.Invoke(responseData, request);
                        }
                    }
                }
            };

            request.Execute();
        }
    }
}
