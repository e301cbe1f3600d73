/*
 * Adapts the BPoint SOAP gateway to IPaymentGateway so cards can be stored as tokens, looked up
 * and deleted using the merchant credentials given at construction. Each public method saves its
 * caller's callback in a field and then starts an asynchronous gateway call. When that call
 * finishes, the matching Completed handler (wired in the constructor) reads the result and invokes
 * the saved callback. Only one callback per kind of operation is held, so a newer call replaces
 * the callback of an older pending one.
 */
using System;
using NordeRo.GlobalBooker.BPointGateway;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

// ReSharper disable LocalizableElement
namespace NordeRo.GlobalBooker.PaymentServices.BPoint
{
    public class BPointPaymentService : IPaymentGateway
    {
        /// <summary>
        /// The gateway proxy gets its URL and its event subscriptions once, in the constructor, and
        /// is reused for every call.
        /// </summary>
        private readonly Service _gatewayService;

        private readonly string _userName;
        private readonly string _password;
        private readonly string _merchantNumber;

        /// <summary>
        /// The public methods set these and the completion handlers read them; they stay null until
        /// the first call, which the handlers allow for by using ?.Invoke.
        /// </summary>
        private Action<string> _addCardCallbackAction;
        private Action<bool, bool> _checkCardCallbackAction;
        private Action<bool> _deleteCardCallbackAction;

        public BPointPaymentService(string url, string userName, string password, string merchantNumber)
        {
            _userName = userName?.Clone() as string;
            _password = password?.Clone() as string;
            _merchantNumber = merchantNumber?.Clone() as string;

            _gatewayService = new Service
            {
                Url = url?.Clone() as string
            };

            // Enforce base features
            GatewayCardEnabled = false;
            GatewayCardName = null;
            GatewayCardMaxLength = 0;

            // Subscribed once here, so each handler runs after every matching async call made
            // through this instance.
            _gatewayService.AddTokenCompleted += OnAddTokenCompleted;
            _gatewayService.SearchTokensCompleted += OnSearchTokensCompleted;
            _gatewayService.DeleteTokenCompleted += OnDeleteTokenCompleted;
        }

        public bool GatewayCardEnabled { get; set; }
        public string GatewayCardName { get; set; }
        public int GatewayCardMaxLength { get; set; }

        public void AddCard(dynamic cardDetails, dynamic addressDetails, Action<string> callbackAction)
        {
            _addCardCallbackAction = callbackAction;

            // ExpiryDate joins month then year with no separator, so month "04" and year "27" give
            // "0427". CRN1 is taken from the current customer in the shared model instance.
            var tokenRequest = new TokenRequest
            {
                CardNumber = cardDetails.CardNumber,
                CRN1 = GlobalBookerModel.Instance.Customer.CreditCardCustomerID?.Clone() as string,
                ExpiryDate = $"{cardDetails.ExpriryMonth}{cardDetails.ExpiryYear}"
            };

            _gatewayService.AddTokenAsync(_userName, _password, _merchantNumber, tokenRequest);
        }

        public void CheckCard(string token, PaymentGatewaySettings gatewaySettings, Action<bool, bool> callbackAction)
        {
            _checkCardCallbackAction = callbackAction;

            var tokenSearch = new TokenSearch
            {
                Token = token?.Clone() as string
            };

            _gatewayService.SearchTokensAsync(_userName, _password,
                _merchantNumber, tokenSearch);
        }

        public void RemoveCard(string token, Action<bool> callbackAction)
        {
            _deleteCardCallbackAction = callbackAction;

            _gatewayService.DeleteTokenAsync(_userName, _password, _merchantNumber, token);
        }

        private void OnAddTokenCompleted(object sender, AddTokenCompletedEventArgs args)
        {
            // Success needs no error, no cancellation, a SUCCESS response code and a non-blank
            // token; any other outcome calls back with null.
            if (args != null && args.Error == null && !args.Cancelled &&
                args.response?.ResponseCode == ResponseCode.SUCCESS &&
                !string.IsNullOrWhiteSpace(args?.Result?.Token))
            {
                _addCardCallbackAction?.Invoke(args.Result.Token);
            }
            else
            {
                _addCardCallbackAction?.Invoke(null);
            }
        }

        private void OnSearchTokensCompleted(object sender, SearchTokensCompletedEventArgs args)
        {
            // The first argument is true only for an uncancelled, error-free call with a SUCCESS
            // code; the second is always true.
            _checkCardCallbackAction?.Invoke(args != null && args.Error == null && !args.Cancelled && args.response?.ResponseCode == ResponseCode.SUCCESS, true);
        }

        private void OnDeleteTokenCompleted(object sender, DeleteTokenCompletedEventArgs args)
        {
            // A failed or cancelled call reports false to the caller.
            _deleteCardCallbackAction?.Invoke(args != null && args.Error == null && !args.Cancelled &&
                args.Result?.ResponseCode == ResponseCode.SUCCESS);
        }
    }
}
