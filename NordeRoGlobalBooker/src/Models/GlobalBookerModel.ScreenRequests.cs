using System;
using System.Collections.Generic;
using Android.App;
using NordeRo.GlobalBooker.Networking.Customer;
using NordeRo.GlobalBooker.Networking.Registration;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The requests only the sign-up, favourite, promo code and tracking screens send. Each
    /// callback gets the server's error text, or a general one when the server sends none.
    /// </summary>
    public partial class GlobalBookerModel
    {
        /// <summary>
        /// Cancels the sign-up of the customer not yet verified; the customer is signed out.
        /// </summary>
        public void CancelRegistration(string email, Action<bool, string> callbackAction)
        {
            var requestData = new CancelRegistrationRequestData
            {
                Email = email?.Clone() as string,
                UserID = Customer?.CustomerID?.Clone() as string
            };

            var request = new CancelRegistrationRequest(RequestType.Default, requestData) { Delegate = this, SendWhenLoggedOut = true };

            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                {
                    LoginState = LoginState.LoggedOut;
                }

                callbackAction?.Invoke(response.Success, response.Success ? (response.Response as MessageResponse)?.Message : ReplyErrorText(response.ErrorMessage, Resource.String.please_retry_again));
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.please_retry_again)); };

            request.Execute(true);
        }

        /// <summary>
        /// Checks a promo code; a valid code's callback gets what the code gives.
        /// </summary>
        public void VerifyPromoCode(string promoCode, Action<bool, string> callbackAction)
        {
            var request = new VerifyPromoCodeRequest(RequestType.HostHome, new VerifyPromoCodeRequestData { PromoCode = promoCode?.Trim() }) { Delegate = this };

            request.OnSuccess += (apiRequest, response) =>
            {
                callbackAction?.Invoke(response.Success, response.Success ? (response.Response as VerifyPromoCodeResponseData)?.Message : ReplyErrorText(response.ErrorMessage, Resource.String.promocode_verification_failed));
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.promocode_verification_failed)); };

            request.Execute(true);
        }

        /// <summary>
        /// Renames or moves a saved favourite, found by its Identifier. The name is sent trimmed
        /// and in capitals, as AddFavorite sends it.
        /// </summary>
        public void UpdateFavorite(FavoriteLocation favorite, Action<bool, string> callbackAction)
        {
            var isHomeFavorite = IsHomeLocation(favorite?.Address?.GEOLocation);

            var requestData = new UpdateFavouriteRequestData
            {
                Identifier = favorite?.Identifier,
                Name = favorite?.Name?.Trim()?.ToUpper(),
                Address = favorite?.Address?.Clone() as Address
            };

            var request = new UpdateFavouriteRequest(isHomeFavorite ? RequestType.HostHome : RequestType.HostRoaming, requestData) { Delegate = this };

            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success && response.Response is UpdateFavouriteResponseData responseData)
                {
                    ProcessFavorites(responseData.Favourites, isHomeFavorite);
                }

                callbackAction?.Invoke(response.Success, response.Success ? null : ReplyErrorText(response.ErrorMessage, Resource.String.failed_to_update_favourite));
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.failed_to_update_favourite)); };

            request.Execute(true);
        }

        /// <summary>
        /// Adds mobile numbers allowed to follow the customer's trips, under one PIN that is asked
        /// for again to remove them.
        /// </summary>
        public void AddTrackMyTaxiContacts(List<string> mobileNumbers, string pin, Action<bool, string> callbackAction)
        {
            var requestData = new TrackMyTaxiAddPhoneNumberRequestData { MobileNumbers = mobileNumbers, PIN = pin };
            var request = new TrackMyTaxiAddPhoneNumbersRequest(RequestType.HostHome, requestData) { Delegate = this };

            request.OnSuccess += (apiRequest, response) => ProcessTrackMyTaxiReply(response, Resource.String.failed_to_add_trackmytaxinumbers, callbackAction);
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.failed_to_add_trackmytaxinumbers)); };

            request.Execute(true);
        }

        /// <summary>
        /// Removes one tracking contact; the server refuses a PIN that is not the contact's.
        /// </summary>
        public void RemoveTrackMyTaxiContact(TrackMyTaxiData contact, string pin, Action<bool, string> callbackAction)
        {
            var requestData = new TrackMyTaxiRemovePhoneNumberRequestData { ID = contact.ID, Mobile = contact.Mobile, PIN = pin };
            var request = new TrackMyTaxiRemovePhoneNumberRequest(RequestType.HostHome, requestData) { Delegate = this };

            request.OnSuccess += (apiRequest, response) => ProcessTrackMyTaxiReply(response, Resource.String.failed_to_remove_trackmytaxinumbers, callbackAction);
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(false, Application.Context.GetString(Resource.String.failed_to_remove_trackmytaxinumbers)); };

            request.Execute(true);
        }

        /// <summary>
        /// Asks the server to send the PIN of a tracking contact to the customer's mobile; the
        /// callback gets the message to show.
        /// </summary>
        public void TrackMyTaxiForgotPin(int contactID, Action<string> callbackAction)
        {
            var request = new TrackMyTaxiForgotPinRequest(RequestType.HostHome, new TrackMyTaxiForgotPinRequestData { ID = contactID }) { Delegate = this };

            request.OnSuccess += (apiRequest, response) =>
            {
                callbackAction?.Invoke(response.Success ? (response.Response as MessageResponse)?.Message : ReplyErrorText(response.ErrorMessage, Resource.String.unable_to_process_request));
            };
            request.OnFailed += (apiRequest) => { callbackAction?.Invoke(Application.Context.GetString(Resource.String.unable_to_process_request)); };

            request.Execute(true);
        }

        /// <summary>
        /// A successful add or remove reply carries the whole new list of tracking contacts.
        /// </summary>
        private void ProcessTrackMyTaxiReply(Networking.WebAPIResponse response, int failedTextId, Action<bool, string> callbackAction)
        {
            var responseData = response.Response as TrackMyTaxiAddPhoneNumberResponseData;

            if (response.Success && responseData?.MobileNumbers != null)
            {
                ProcessTrackMyTaxiContacts(responseData.MobileNumbers);
            }

            callbackAction?.Invoke(response.Success, response.Success ? responseData?.Message : ReplyErrorText(response.ErrorMessage, failedTextId));
        }

        private static string ReplyErrorText(string errorMessage, int defaultTextId)
        {
            return string.IsNullOrWhiteSpace(errorMessage) ? Application.Context.GetString(defaultTextId) : errorMessage;
        }
    }
}
