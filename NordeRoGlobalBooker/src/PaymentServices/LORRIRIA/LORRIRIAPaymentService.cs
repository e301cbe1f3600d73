/*
 * Registers, checks and removes stored credit cards for one payment gateway by building XML
 * requests, posting them to a fixed URL and reporting results through caller-supplied callbacks.
 * AddCard sends encrypted card data, plus optional address data for AVS checks, and passes the
 * gateway's registered card id, or null, to its callback. CheckCard asks whether a stored card
 * token is still valid. Each call reads location and customer data from the shared
 * GlobalBookerModel singleton and runs synchronously, so callbacks fire before the method returns.
 * RemoveCard sends nothing to the gateway.
 */
using System;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Utils.Encryption;

namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
	public class LORRIRIAPaymentService : IPaymentGateway
	{
		private readonly string _merchantNumber;
		private readonly IEncryptionLogic _encryptionLogic;
		private Action<string> _addCardCallbackAction;
		private Action<bool, bool> _checkCardCallbackAction;
		private string _url;

		public bool GatewayCardEnabled { get; set; }
		public string GatewayCardName { get; set; }
		public int GatewayCardMaxLength { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public LORRIRIAPaymentService(
			string url,
			string merchantNumber
			, bool gatewayCardEnabled, string gatewayCardName, int getwayCardMaxLength)
		{
			// The merchant number and card name may be null, but url is dereferenced directly, so
			// a null url throws here.
			_merchantNumber = merchantNumber?.Clone() as string;
			_url = url.Clone() as string;
			GatewayCardEnabled = gatewayCardEnabled;
			GatewayCardName = gatewayCardName?.Clone() as string;
			GatewayCardMaxLength = getwayCardMaxLength;

			// The cipher is keyed with one less than the model's KeyVersion, while each add-card
			// request reports the unreduced KeyVersion in its Encryption block.
			_encryptionLogic = new AES256EncryptionLogic(GlobalBookerModel.Instance.KeyVersion - 1);
		}

		/// <summary>
		/// Adds the credit card, optionally with AVS information
		/// </summary>
		public void AddCard(object cardDetails, object addressDetails, Action<string> callbackAction)
		{
			_addCardCallbackAction = callbackAction;

			// Members of card are bound at run time, so the object must expose CardNumber,
			// ExpriryMonth, ExpiryYear, CardholderName and CVV exactly as spelled, or a binder
			// exception is thrown.
			dynamic card = cardDetails;

			var req = new CreateRCCIRequest(new GPSLocation
			{
				Latitude = (decimal) GlobalBookerModel.Instance.LastLocation.Latitude,
				Longitude = (decimal) GlobalBookerModel.Instance.LastLocation.Longitude,
				HorizontalAccuracyMetres = (decimal) GlobalBookerModel.Instance.LastLocation.Accuracy
			})
			{
				MGID = new MGID
				{
					Value = _merchantNumber?.Clone() as string
				},
				CustomerDetails = new MTICCCustomerDetails
				{
					CustomerID = new CustomerId
					{
						Value = GlobalBookerModel.Instance.Customer.CreditCardCustomerID?.Clone() as string
					},
					FirstName = GlobalBookerModel.Instance.Customer.FirstName?.Clone() as string,
					SurName = GlobalBookerModel.Instance.Customer.LastName?.Clone() as string,
					ContactEmail = GlobalBookerModel.Instance.Customer.Email?.Clone() as string,
					ContactPhone = GlobalBookerModel.Instance.Customer.ContactNumber?.Clone() as string
				},
				Encryption = new Models.Encryption()
				{
					Method = 2,
					Token = _encryptionLogic.Encrypt("Northwind Transit Services"),
					KeyVersion = GlobalBookerModel.Instance.KeyVersion
				},
				FullCreditCardDetails = new FullCreditCardDetails
				{
					PAN = _encryptionLogic.Encrypt(card.CardNumber),
					ExpiryMonth = _encryptionLogic.Encrypt(card.ExpriryMonth),
					ExpiryYear = _encryptionLogic.Encrypt(card.ExpiryYear),
					NameOnCard = _encryptionLogic.Encrypt(card.CardholderName),
					CVV2 = _encryptionLogic.Encrypt(card.CVV)
				}
			};

			if (addressDetails != null)
			{
				// A non-null argument must be an AVSAddressDetails or this cast throws.
				var address = (AVSAddressDetails) addressDetails;

				// Blank or whitespace-only address parts are sent as null rather than encrypted,
				// so for example an empty Unit adds no encrypted value.
				req.AVSDetails = new AVSDetails
				{
					Unit = string.IsNullOrWhiteSpace(address.Unit) ? null : _encryptionLogic.Encrypt(address.Unit),
					Number = string.IsNullOrWhiteSpace(address.Number) ? null : _encryptionLogic.Encrypt(address.Number),
					Street = string.IsNullOrWhiteSpace(address.Street)
						? null
						: _encryptionLogic.Encrypt(address.Street),
					AddressLine1 = string.IsNullOrWhiteSpace(address.AddressLine1)
						? null
						: _encryptionLogic.Encrypt(address.AddressLine1),
					AddressLine2 = string.IsNullOrWhiteSpace(address.AddressLine2)
						? null
						: _encryptionLogic.Encrypt(address.AddressLine2),
					Suburb = string.IsNullOrWhiteSpace(address.Suburb)
						? null
						: _encryptionLogic.Encrypt(address.Suburb),
					State = string.IsNullOrWhiteSpace(address.State)
						? null
						: _encryptionLogic.Encrypt(address.State),
					PostCode = string.IsNullOrWhiteSpace(address.PostCode)
						? null
						: _encryptionLogic.Encrypt(address.PostCode),
					Country = string.IsNullOrWhiteSpace(address.Country)
						? null
						: _encryptionLogic.Encrypt(address.Country)
				};
			}

			#region Generate Document

			req.ConstructDoc();

			// The direct cast expects the submit call to yield this response type or null.
			var response = (LORRIRIAPaymentServiceResponse) req.SubmitRequest(_url);

			#endregion

			if (response != null)
			{
				//Evaluate response
				var rccir = new RcciResult
				{
					ResultStatus = response.ResponseDoc.GetElementsByTagName("Code")[0]?.InnerText.Trim().ToLower()
									   .Equals("success") == true
						? RcciResult.ResultCode.Success
						: RcciResult.ResultCode.Error,
					StatusDescription = response.ResponseDoc.GetElementsByTagName("StatusDescription")[0]?.InnerText,
					ErrorDescription = response.ResponseDoc.GetElementsByTagName("ErrorDescription")[0]?.InnerText
				};
				if (rccir.ResultStatus == RcciResult.ResultCode.Success)
				{
					rccir.CardType = response.ResponseDoc.GetElementsByTagName("CardType")[0]?.InnerText;
					rccir.TruncatedPAN =
						response.ResponseDoc.GetElementsByTagName("TruncatedPAN")[0]?.InnerText;
					rccir.ExpiryMonth =
						response.ResponseDoc.GetElementsByTagName("ExpiryMonth")[0]?.InnerText;
					rccir.ExpiryYear = response.ResponseDoc.GetElementsByTagName("ExpiryYear")[0]?.InnerText;
					// The card id is read from the first element named Value anywhere in the
					// response.
					rccir.RegisteredCreditCardId =
						response.ResponseDoc.GetElementsByTagName("Value")[0]?.InnerText;

					rccir.MaskedCardNumber = rccir.TruncatedPAN;

					// On success the caller gets the registered card id and the method returns
					// early, so no null callback follows.
					_addCardCallbackAction?.Invoke(rccir.RegisteredCreditCardId);

					return;
				}
				// A response that is not a success and a missing response both give the callback
				// null.
				_addCardCallbackAction?.Invoke(null);
			}
			else
			{
				_addCardCallbackAction?.Invoke(null);
			}
		}

		public void CheckCard(string token, PaymentGatewaySettings gatewaySettings, Action<bool, bool> callbackAction)
		{
			_checkCardCallbackAction = callbackAction;

			var req = new ValidateRCCIRequest(new GPSLocation
			{
				Latitude = (decimal) GlobalBookerModel.Instance.LastLocation.Latitude,
				Longitude = (decimal) GlobalBookerModel.Instance.LastLocation.Longitude,
				HorizontalAccuracyMetres =
					(decimal) GlobalBookerModel.Instance.LastLocation.Accuracy
			})
			{
				CustomerId = new CustomerId
				{
					Value = GlobalBookerModel.Instance.Customer?.CreditCardCustomerID?.Clone() as string
				},
				RCCI = new RCCI
				{
					Value = token?.Clone() as string
				}
			};

			#region Generate Document

			req.ConstructDoc();

			var response = (LORRIRIAPaymentServiceResponse) req.SubmitRequest(_url);

			#endregion

			// Every step is null-conditional, so a missing response, document or Code element
			// yields false rather than throwing.
			bool validateCCSuccess = response?.ResponseDoc?.GetElementsByTagName("Code")[0]?.InnerText?.Trim()?.ToLower()
				?.Equals("success") ?? false;

			// The second callback argument is always true, whatever the check returned.
			_checkCardCallbackAction?.Invoke(validateCCSuccess, true);
		}

		public void RemoveCard(string token, Action<bool> callbackAction)
		{
			// No request reaches the gateway and the callback always gets true.
			callbackAction?.Invoke(true);
		}
	}
}
