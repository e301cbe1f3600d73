/*
 * Serializable holder for card number, expiry month and year, cardholder name and security code,
 * all as strings.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
    [Serializable]
    public class FullCreditCardDetails
    {
        public string PAN { get; set; }
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public string NameOnCard { get; set; }
        public string CVV2 { get; set; }
    }
}
