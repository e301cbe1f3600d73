/*
 * Sends the customer's card, terms, favourite and account-detail changes to the host and reports
 * each outcome through a callback. It also shows a toast summarising split-payment results. Each
 * request method builds request data and a request aimed at the home host or a roaming/global
 * host, attaches OnSuccess and OnFailed handlers, then calls Execute(true). For cards, a
 * successful response goes through ProcessCards before RegisteredCards is read, so the callback
 * gets the refreshed home or roaming list. A failure returns the cached list with a localised
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using Realms;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Helpers;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using NordeRo.GlobalBooker.Networking;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Networking.AppSettings;
using NordeRo.GlobalBooker.Networking.CreditCard;
using NordeRo.GlobalBooker.Networking.Customer;

namespace NordeRo.GlobalBooker.Models
{
	public partial class GlobalBookerModel : IWebAPIRequest
	{
		/// <summary>
		/// Send request to host to register the provided credit card.
		/// </summary>
		public void AddCard(CreditCardRegistration registration, CreditCardDetails details, bool isHome, Action<IList<CreditCardRegistration>, string> callbackAction)
		{
			var requestData = new AddRegisteredCreditCardRequestData
			{
				Registration = registration,
				Details = details
			};

			// The same isHome flag picks the host here and, later, whether HomeCards or
			// RoamingCards is returned, so the list in the callback always matches the host that
			// was asked.
			var addRequest = new AddRequest(isHome ? RequestType.HostHome : RequestType.Global, requestData) { Delegate = this };

			addRequest.OnSuccess += (apiRequest, response) =>
			{
				// A response of any other type skips both branches, so the callback is never
				// invoked.
				if (response is AddResponse webResponse)
				{
					if (webResponse.Success)
					{
						// The cache is updated before the list is read below. If the payload is of
						// another type, the unchanged cached list is returned with a null error,
						// which looks like success.
						if (webResponse.Response is AddRegisteredCreditCardResponseData responseData)
							ProcessCards(responseData, isHome);

						// A null RegisteredCards gives the callback a null list, not an empty one.
						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, null);
					}
					else
					{
						// A decline by the host and a transport failure (OnFailed) both give the
						// caller the same card_verification_failed message alongside the cached
						// list.
						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.card_verification_failed));
					}
				}
			};

			addRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.card_verification_failed)); };

			addRequest.Execute(true);
		}

		/// <summary>
		/// Send request to host to retrieve registered home or roaming credit cards for the user.
		/// </summary>
		public void RetrieveCards(bool isHome, Action<IList<CreditCardRegistration>> callbackAction = null)
		{
			var getRequest = new GetRequest(isHome ? RequestType.HostHome : RequestType.Global) {Delegate = this};

			getRequest.OnSuccess += (apiRequest, response) =>
			{
				if (response is GetResponse webResponse)
				{
					if (webResponse.Success)
					{
						if (webResponse.Response is GetCreditCardsResponseData responseData)
							ProcessCards(responseData, isHome);
					}

					// This runs whether or not Success is set. The callback has no error argument,
					// so a failed retrieval shows up only as the unchanged cached list.
					callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards);
				}
			};
			// A transport failure also returns the cached list, so callers cannot tell it apart
			// from a successful but empty or unchanged result.
			getRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards); };

			getRequest.Execute(true);
		}

		/// <summary>
		/// Send request to host to remove the provided card.
		/// </summary>
		public void RemoveCard(CreditCardRegistration registration, CreditCardDetails details, bool isHome, Action<IList<CreditCardRegistration>, string> callbackAction)
		{
			var requestData = new RemoveCreditCardRequestData
			{
				Registration = registration
			};

			var removeRequest = new RemoveRequest(isHome ? RequestType.HostHome : RequestType.Global, requestData) { Delegate = this };

			// Mirrors AddCard: ProcessCards refreshes the cache first on success, and a decline or
			// failure returns the cached list with card_deletion_failed.
			removeRequest.OnSuccess += (apiRequest, response) =>
			{
				if (response is RemoveResponse webResponse)
				{
					if (webResponse.Success)
					{
						if (webResponse.Response is RemoveCreditCardResponseData responseData)
							ProcessCards(responseData, isHome);

						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, null);
					}
					else
					{
						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.card_deletion_failed));
					}
				}
			};

			removeRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.card_deletion_failed)); };

			removeRequest.Execute(true);
		}
		
		/// <summary>
		/// Send request to host to update details for the provided card.
		/// </summary>
		public void UpdateCard(CreditCardRegistration registration, CreditCardDetails details, bool isHome, Action<IList<CreditCardRegistration>, string> callbackAction)
		{
			var requestData = new UpdateCreditCardRequestData
			{
				Registration = registration
			};

			var updateRequest = new Networking.CreditCard.UpdateRequest(isHome ? RequestType.HostHome : RequestType.Global, requestData) { Delegate = this };

			updateRequest.OnSuccess += (apiRequest, response) =>
			{
				if (response is Networking.CreditCard.UpdateResponse webResponse)
				{
					if (webResponse.Success)
					{
						if (webResponse.Response is UpdateCreditCardResponseData responseData)
							ProcessCards(responseData, isHome);

						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, null);
					}
					else
					{
						// Unlike add and remove, an update failure reports the generic
						// unable_to_process_request message.
						callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.unable_to_process_request));
					}
				}
			};

			updateRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(isHome ? RegisteredCards?.HomeCards : RegisteredCards?.RoamingCards, Application.Context.GetString(Resource.String.unable_to_process_request)); };
			
			updateRequest.Execute(true);
		}
		
		/// <summary>
		/// Request to indicate customer has accepted terms and conditions.
		/// </summary>
		public void AcceptTermsAndConditions(Action callbackAction)
		{
			var requestData = new AcceptTAndCRequestData{ TermsAndConditionsAccepted = true};

			var acceptRequest = new AcceptTermsAndConditionsRequest(RequestType.HostHome, requestData) { Delegate = this, SendWhenLoggedOut = false };

			// The managed Customer object is changed inside a Realm write transaction, and the
			// callback also runs inside that transaction. The failure path invokes the same
			// parameterless callback, so callers cannot tell the outcomes apart.
			acceptRequest.OnSuccess += (apiRequest, response) => { _appDataRealm.Write(() => { Customer.TermsAndConditionsAccepted = true; callbackAction?.Invoke(); }); };
			acceptRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke(); };

			acceptRequest.Execute(true);
		}

		private void CheckPaymentStatusForBooking(Booking booking)
		{
			// Only an explicit false returns here. A null AppConfiguration or a null flag lets the
			// check continue.
			if (AppConfiguration?.SplitPayEnabled == false)
				return;

			if (booking?.Status != DispatchStatus.Completed)
				return;

			// The split-payment flag is accepted from either the booking itself or its
			// BookingStatus.
			if (booking?.IsSplitPayment != true && booking?.BookingStatus?.IsSplitPayment != true)
				return;

			if(!(booking?.SplitPaymentsList?.Count > 0) && !(booking?.BookingStatus?.SplitPayments?.Count > 0))
				return;
			
			List<SplitPayment> splitPayments;

			// The BookingStatus list wins when both lists have entries. The booking's own list is
			// the fallback.
			if(booking?.BookingStatus?.SplitPayments?.Count > 0)
			{
				// Keeps only the entries whose UserID matches the current customer ordinally, so
				// other payers' shares never affect the toast.
				splitPayments = booking?.BookingStatus?.SplitPayments?.Where(sp => string.CompareOrdinal(sp.UserID, Instance.Customer?.CustomerID) == 0)?.ToList();
			}
			else
			{
				splitPayments = booking?.SplitPaymentsList?.Where(sp => string.CompareOrdinal(sp.UserID, Instance.Customer?.CustomerID) == 0)?.ToList();
			}

			if(splitPayments == null)
				return;

			string toastTitle = "";
			string toastMessage = "";

			// An empty filtered list matches no branch, leaves the title and message empty, and so
			// shows no toast.
			if (splitPayments.Count == 1)
			{
				// A single share counts as approved only when its amount is positive. The
				// "{0:N02}" format renders 1234.5 as "1,234.50" under a culture that uses comma
				// grouping.
				if (splitPayments?.ElementAt(0)?.AuthorisedAmount > 0)
				{
					toastTitle = Application.Context.GetString(Resource.String.transaction_approved);
					toastMessage = string.Format(Application.Context.GetString(Resource.String.transaction_approved_message), booking.Identifier?.UserBookingReference, booking.CurrencySymbol, string.Format("{0:N02}", splitPayments.ElementAt(0).AuthorisedAmount));
				}
				else
				{
					toastTitle = Application.Context.GetString(Resource.String.transaction_declined);
					toastMessage = string.Format(Application.Context.GetString(Resource.String.transaction_declined_message), booking.Identifier?.UserBookingReference);
				}
			}
			else if (splitPayments.Count > 1)
			{
				// Counts the positive shares and sums their amounts. For shares of 10, 0 and 5.5
				// this gives 2 approvals totalling 15.5, which selects the multi-transaction
				// message.
				var successfulPayments = 0;
				double approvedTotalAmount = 0;

				foreach (var payment in splitPayments)
				{
					if (payment?.AuthorisedAmount > 0)
					{
						successfulPayments++;
						approvedTotalAmount += (double) payment?.AuthorisedAmount;
					}
				}

				// When several shares exist but none is positive, neither branch matches and no
				// declined toast is shown.
				if (successfulPayments > 1 && approvedTotalAmount > 0)
				{
					toastTitle = Application.Context.GetString(Resource.String.transaction_approved);
					toastMessage = string.Format(Application.Context.GetString(Resource.String.transaction_approved_multi_transactions_message), booking.Identifier?.UserBookingReference, booking.CurrencySymbol, string.Format("{0:N02}", approvedTotalAmount), successfulPayments);
				}
				else if(successfulPayments == 1 && approvedTotalAmount > 0)
				{
					toastTitle = Application.Context.GetString(Resource.String.transaction_approved);
					toastMessage = string.Format(Application.Context.GetString(Resource.String.transaction_approved_message), booking.Identifier?.UserBookingReference, booking.CurrencySymbol, string.Format("{0:N02}", approvedTotalAmount));
				}
			}

			// The toast is shown only when both texts were set by one of the branches above.
			if (!string.IsNullOrWhiteSpace(toastTitle) && !string.IsNullOrWhiteSpace(toastMessage))
			{
				var inflater = LayoutInflater.From(Application.Context);
				// The layout is inflated without a parent and used as the toast's custom view,
				// with its title and description labels filled in below.
				var containerView = inflater.Inflate(Resource.Layout.SplitPaymentsTransactionToastContainer, null);

				TextView titleText = containerView.FindViewById<TextView>(Resource.Id.lblTitle);
				titleText.Text = toastTitle;

				TextView messageText = containerView.FindViewById<TextView>(Resource.Id.lblDescription);
				messageText.Text = toastMessage;

				Toast myToast = new Toast(Application.Context);
				myToast.SetGravity(GravityFlags.Center, 0, 0);
				myToast.Duration = ToastLength.Long;
				myToast.View = containerView;
				myToast.Show();
			}
		}

		/// <summary>
		/// Adds a favourite location to the user profile.
		/// </summary>
		/// <param name="favorite">Location to be added to favourites.</param>
		public void AddFavorite(FavoriteLocation favorite, Action<bool,string> callbackAction)
		{
			// Whether the location is home decides which host receives the request. A non-home
			// favourite with roaming disabled is refused at once without any request being sent.
			var isHomeFavorite = IsHomeLocation(favorite?.Address?.GEOLocation);

			if (!isHomeFavorite && !AppConfiguration.RoamingEnabled)
			{
				callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.favourite_not_serviced));
				return;
			}

			var favoriteLocations = LORRIRIAStorageManager.Instance.Get<FavoriteLocations>(StorageKeys.FavoriteLocations, false);

			// The address is cloned and the name is trimmed and upper-cased. A null favourite
			// yields null fields.
			var requestData = new AddFavouriteRequestData
			{
				Address = favorite?.Address?.Clone() as Address,
				Name = favorite?.Name?.Trim()?.ToUpper()
			};

			// Roaming favourites go to HostRoaming, whereas card requests use Global.
			var addRequest = new AddFavouriteRequest(isHomeFavorite? RequestType.HostHome : RequestType.HostRoaming, requestData);

			addRequest.OnSuccess += (apiRequest, response) =>
			{
				if (response is AddFavouriteResponse webResponse)
				{
					if (response.Success)
					{
						if (webResponse.Response is AddFavouriteResponseData responseData)
							ProcessFavorites(responseData.Favourites, isHomeFavorite);

						callbackAction?.Invoke(true, null);
					}
					else
					{
						var reason = Application.Context.Resources.GetString(Resource.String.failed_to_add_favourite);

						// Non-blank host messages are joined with "\n\r". For example, ["A", " ",
						// "B"] becomes "A\n\rB" and replaces the default reason.
						if (response.Messages?.Length > 0)
						{
							var errorDetails = new StringBuilder();

							foreach (var message in response.Messages)
							{
								if (!string.IsNullOrWhiteSpace(message))
								{
									// The separator goes in only once something has been appended,
									// so the text never starts with it.
									errorDetails.Append(!string.IsNullOrWhiteSpace(errorDetails.ToString()) ? "\n\r" + message : message);
								}
							}

							if (!string.IsNullOrWhiteSpace(errorDetails?.ToString()))
							{
								reason = errorDetails.ToString();
							}
						}
						else if(!string.IsNullOrWhiteSpace((response.Response as AddFavouriteResponseData)?.Message))
						{
							reason = ((AddFavouriteResponseData)response.Response)?.Message;
						}

						callbackAction?.Invoke(false, reason);
					}
				}
			};

			addRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke (false, Application.Context.Resources.GetString(Resource.String.failed_to_add_favourite)); };

			addRequest.Execute(true);
		}

		/// <summary>
		/// Request to update the details for the logged in customer.
		/// </summary>
		public void UpdateAccountDetails(AccountDetails accountDetails, Action<bool, string> callbackAction)
		{
			// A null accountDetails sends the request with null data rather than returning early.
			var requestData = accountDetails == null ? null : new ChangeAccountDetailsRequestData
			{
				AccountNumber = accountDetails.AccountNumber?.Clone() as string,
				AccountPIN = accountDetails.AccountPIN?.Clone() as string,
				UserNumber = accountDetails.UserNumber?.Clone() as string,
				UserPIN = accountDetails.UserPIN?.Clone() as string,
				CostCentreID = accountDetails.CostCentreID?.Clone() as string,
				CostCentreName = accountDetails.CostCentreName?.Clone() as string,
				ExternallyVerified = accountDetails.ExternallyVerified,
				RequiresCoPayment = accountDetails.RequiresCoPayment,
				OrderNumberRequired = accountDetails.OrderNumberRequired,
				AllowFreeFormCostCentre = accountDetails.AllowFreeFormCostCentre
			};

			var detailsUpdateRequest = new ChangeAccountDetailsRequest(RequestType.HostHome, requestData) { Delegate = this, SendWhenLoggedOut = false };

			detailsUpdateRequest.OnSuccess += (apiRequest, response) =>
			{
				if (response is ChangeAccountDetailsResponse webResponse)
				{
					if (webResponse.Success)
					{
						if (webResponse.Response is ChangeAccountDetailsResponseData responseData)
						{
							// The stored customer is updated from the response, and then the
							// account details are fetched again. AccountReValidationRequired is
							// cleared only when the payload is of the expected type.
							Customer?.Update(responseData.Customer, _appDataRealm);

							GetCustomerAccountDetails(false);
							
							AccountReValidationRequired = false;
						}

						callbackAction?.Invoke(true, null);
					}
					else
					{
						// The host's own error message is preferred, and the generic
						// failed_to_update_account text is used only when it is blank.
						var reason = webResponse.ErrorMessage;

						if (string.IsNullOrWhiteSpace(reason))
							reason = Application.Context.Resources.GetString(Resource.String.failed_to_update_account);

						callbackAction?.Invoke(false, reason);
					}
				}
			};

			// Transport failures always report the generic message, since no host error text is
			// available.
			detailsUpdateRequest.OnFailed += (apiRequest) => { callbackAction?.Invoke (false, Application.Context.Resources.GetString(Resource.String.failed_to_update_account)); };

			detailsUpdateRequest.Execute(true);
		}
	}
}
