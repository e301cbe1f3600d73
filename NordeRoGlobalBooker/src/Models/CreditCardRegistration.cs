/*
 * Registered card record exchanged as JSON. Computed properties decrypt the masked number and
 * expiry through an encryption strategy chosen from KeyVersion. IsValidExpiry builds on the
 * decrypted expiry to tell whether the card is still current this month. Clone and Update copy the
 * serialized fields; IsHome and the cached strategy are not copied.
 */
using System;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Utils.Encryption;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
	public class CreditCardRegistration : ICloneable
	{
		[JsonIgnore]
		public bool IsHome { get; set; } // Serving no purpose so far. Will save it anyway if it ever be useful

		public string Identifier { get; set; }
		/// <summary>
		/// The JSON key is the short name RCCI rather than the property name.
		/// </summary>
		[JsonProperty("RCCI")]
		public string RegisteredCreditCardIdentifier { get; set; }
		public string CardName { get; set; }
		public string ProviderIdentifier { get; set; }
		public string ProviderName { get; set; }
		public string ProviderGlobalIdentifier { get; set; }
		public bool IsDefault { get; set; }
		public bool CardPaymentGatewayActive { get; set; }
		public string MaskedCardNumber { get; set; }
		public int? ExpiryMonth { get; set; }
		public int? ExpiryYear { get; set; }
		public string EncryptedExpiryYear { get; set; }
		public string EncryptedExpiryMonth { get; set; }

		public int? KeyVersion { get; set; }

		private IEncryptionLogic _encryptionLogic;
		[JsonIgnore]
		public IEncryptionLogic EncryptionLogic
		{
			// The strategy is created on first access and then cached. A KeyVersion selects
			// AES256EncryptionLogic with KeyVersion minus one, so version 1 passes 0; otherwise
			// UnencryptedLogic is used. Because the choice is cached, a later change to
			// KeyVersion, including one made through Update, does not switch the strategy for this
			// instance.
			get { return _encryptionLogic ?? (_encryptionLogic = KeyVersion != null
						     ? new AES256EncryptionLogic((int)KeyVersion - 1) as IEncryptionLogic
						     : new UnencryptedLogic()); }
		}

		[JsonIgnore]
		public string DecryptedMaskedCardNumber => EncryptionLogic?.Decrypt(MaskedCardNumber);

		[JsonIgnore]
		public string DecryptedExpiryMonth => EncryptionLogic?.Decrypt(EncryptedExpiryMonth);

		[JsonIgnore]
		public string DecryptedExpiryYear => EncryptionLogic?.Decrypt(EncryptedExpiryYear);

		[JsonIgnore]
		public bool IsValidExpiry
		{
			// A missing month or year counts as valid. Otherwise the year is read as an offset
			// from 2000 and compared at month granularity: month 7 with year 40 becomes the first
			// of July 2040, which passes through the whole of that month. Non-numeric or
			// out-of-range values make int.Parse or the DateTime constructor throw.
			get
			{
				string expiryMonthStr = DecryptedExpiryMonth;
				string expiryYearStr = DecryptedExpiryYear;
				if (string.IsNullOrWhiteSpace(expiryMonthStr) || string.IsNullOrWhiteSpace(expiryYearStr))
					return true;

				DateTime expiryDate = new DateTime(int.Parse(expiryYearStr) + 2000, int.Parse(expiryMonthStr), 1);
				// Today is taken in local time, and both sides are set to day 1 so that only year
				// and month are compared.
				DateTime currentDate = DateTime.Now;
				var currentMonthStart = new DateTime(currentDate.Year, currentDate.Month, 1);
				return DateTime.Compare(expiryDate, currentMonthStart) >= 0; // only show non-expired cards
			}
		}


		public object Clone()
		{
			return new CreditCardRegistration()
			{
				Identifier = this.Identifier?.Clone() as string,
				RegisteredCreditCardIdentifier = this.RegisteredCreditCardIdentifier?.Clone() as string,
				CardName = this.CardName?.Clone() as string,
				ProviderIdentifier = this.ProviderIdentifier?.Clone() as string,
				ProviderName = this.ProviderName?.Clone() as string,
				ProviderGlobalIdentifier = this.ProviderGlobalIdentifier?.Clone() as string,
				IsDefault = this.IsDefault,
				CardPaymentGatewayActive = this.CardPaymentGatewayActive,
				MaskedCardNumber = this.MaskedCardNumber?.Clone() as string,
				ExpiryMonth = this.ExpiryMonth,
				ExpiryYear = this.ExpiryYear,
				EncryptedExpiryMonth = this.EncryptedExpiryMonth?.Clone() as string,
				EncryptedExpiryYear = this.EncryptedExpiryYear?.Clone() as string,
				KeyVersion = this.KeyVersion
			};
		}

		/// <summary>
		/// Overwrites every serialized field from the argument, copying strings through Clone. A
		/// null argument is ignored.
		/// </summary>
		public void Update(CreditCardRegistration creditCardRegistration)
		{
			if (creditCardRegistration == null) return;

			Identifier = creditCardRegistration.Identifier?.Clone() as string;
			RegisteredCreditCardIdentifier = creditCardRegistration.RegisteredCreditCardIdentifier?.Clone() as string;
			CardName = creditCardRegistration.CardName?.Clone() as string;
			ProviderIdentifier = creditCardRegistration.ProviderIdentifier?.Clone() as string;
			ProviderName = creditCardRegistration.ProviderName?.Clone() as string;
			ProviderGlobalIdentifier = creditCardRegistration.ProviderGlobalIdentifier?.Clone() as string;
			IsDefault = creditCardRegistration.IsDefault;
			CardPaymentGatewayActive = creditCardRegistration.CardPaymentGatewayActive;
			MaskedCardNumber = creditCardRegistration.MaskedCardNumber?.Clone() as string;
			ExpiryMonth = creditCardRegistration.ExpiryMonth;
			ExpiryYear = creditCardRegistration.ExpiryYear;
			EncryptedExpiryMonth = creditCardRegistration.EncryptedExpiryMonth?.Clone() as string;
			EncryptedExpiryYear = creditCardRegistration.EncryptedExpiryYear?.Clone() as string;
			KeyVersion = creditCardRegistration.KeyVersion;
		}
	}
}
