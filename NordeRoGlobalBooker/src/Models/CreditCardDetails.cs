/*
 * Card payload holding a masked number, plain and encrypted expiry month and year, card type, CVV,
 * a KeyVersion and device data. It carries no logic of its own.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker;
using Newtonsoft.Json;
using Realms;
using System.Xml.Serialization;


namespace NordeRo.GlobalBooker.Models
{
	public class CreditCardDetails
    {
        public string MaskedCardNumber { get; set; }
		public int? ExpiryMonth { get; set; }
		public int? ExpiryYear { get; set; }
		public string EncryptedExpiryYear { get; set; }
		public string EncryptedExpiryMonth { get; set; }
		public string CardType { get; set; }
		public string CVV { get; set; }
		public int? KeyVersion { get; set; }
        public string DeviceData { get; set; }
    }
}
