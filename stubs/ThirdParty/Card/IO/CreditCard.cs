using System;
using System.Text.RegularExpressions;

namespace Card.IO
{
    /// <summary>
    /// Stand-in for card.io's card: the details typed or scanned, with the card type, masked and
    /// grouped forms of the number, and the expiry check.
    /// </summary>
    public class CreditCard : Java.Lang.Object
    {
        public string CardNumber { get; set; }

        public string Cvv { get; set; }

        public int ExpiryMonth { get; set; }

        /// <summary>
        /// Four digits, such as 2027.
        /// </summary>
        public int ExpiryYear { get; set; }

        public string CardholderName { get; set; }

        public CardType CardType => CardType.FromCardNumber(CardNumber);

        /// <summary>
        /// The last four digits, or all of them when there are fewer.
        /// </summary>
        public string LastFourDigitsOfCardNumber => CardNumber == null ? string.Empty : CardNumber.Substring(Math.Max(0, CardNumber.Length - 4));

        /// <summary>
        /// The number in groups: 4-6-5 for a 15-digit number, else groups of four.
        /// </summary>
        public string FormattedCardNumber
        {
            get
            {
                if (CardNumber?.Length == 15)
                {
                    return CardNumber.Insert(10, " ").Insert(4, " ");
                }
                return Regex.Replace(CardNumber ?? string.Empty, ".{4}(?!$)", "$0 ");
            }
        }

        /// <summary>
        /// A real month of this month or later, at most 15 years ahead.
        /// </summary>
        public bool IsExpiryValid
        {
            get
            {
                DateTime now = DateTime.Now;
                if (ExpiryMonth < 1 || ExpiryMonth > 12 || ExpiryYear > now.Year + 15)
                {
                    return false;
                }
                return ExpiryYear > now.Year || (ExpiryYear == now.Year && ExpiryMonth >= now.Month);
            }
        }
    }
}
