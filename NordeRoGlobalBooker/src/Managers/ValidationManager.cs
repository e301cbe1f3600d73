/*
 * Singleton of stateless input checks for names, phone numbers, passwords, emails, card holder
 * names, card numbers, expiry dates and CVVs. Most checks return a bool. The card number and
 * expiry checks instead fill several out values at once: they normalise the typed text, reinsert
 * display spacing, and report whether the text is valid so far and whether it is complete. Card
 * type, length and CVV length come from the card.io CreditCard type, and card numbers also get a
 * Luhn test. Expiry dates are compared with the two-digit year of the local clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Util;
using Card.IO;

namespace NordeRo.GlobalBooker.Managers
{
    public class ValidationManager
    {
        /// <summary>
        /// Lazy builds the single instance the first time Instance is read.
        /// </summary>
        private static readonly Lazy<ValidationManager> Lazy =
            new Lazy<ValidationManager>(() => new ValidationManager());

        public static ValidationManager Instance => Lazy.Value;

        /// <summary>
        /// Check whether first name and last name is valid
        /// </summary>
        public bool IsNameValid(string name)
        {
            // Admits letters, double quote, apostrophe and hyphen only, 1 to 30 characters, so
            // spaces and digits fail. The 250 ms timeout makes a slow match throw
            // RegexMatchTimeoutException instead of returning.
            return !string.IsNullOrWhiteSpace(name) &&
                   Regex.IsMatch(name, @"^[a-z""''-]{1,30}$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }

        /// <summary>
        /// Unlike IsNameValid, this admits spaces and digits and allows up to 100 characters.
        /// </summary>
        public bool IsValidFullName(string name)
        {
            // Inside the brackets the hyphen is escaped, so only letters, digits, quotes,
            // apostrophes, hyphens, plus, underscore and space are admitted.
            return !string.IsNullOrWhiteSpace(name) && Regex.IsMatch(name, @"^[a-z0-9""'\-+_ ']{1,100}$",
                RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }

        public bool IsValidFirstName(string firstName)
        {
            // The text is trimmed before both checks, so surrounding spaces pass and do not count
            // toward the 30 characters; a null argument throws at Trim instead of returning false.
            return !string.IsNullOrWhiteSpace(firstName.Trim()) && Regex.IsMatch(firstName.Trim(),
                       @"^[a-z0-9""''\s-]{1,30}$",
                       RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }

        public bool IsValidFirstNameLength(string firstName)
        {
            // Null gives false because a lifted comparison with null is false; an empty string
            // passes.
            return firstName?.Length <= 30;
        }

        public bool IsValidLastNameLength(string lastName)
        {
            return lastName?.Length <= 30;
        }

        public bool IsValidLastName(string lastName)
        {
            // Uses the same pattern as IsValidFirstName without trimming, so surrounding
            // whitespace counts toward the 30 characters, and null returns false instead of
            // throwing.
            return !string.IsNullOrWhiteSpace(lastName) && Regex.IsMatch(lastName,
                       @"^[a-z0-9""''\s-]{1,30}$",
                       RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }

        public bool IsValidContactNumber(string lastName)
        {
            // Only the length is checked: null is false, and up to 20 characters of any kind pass.
            return lastName?.Length <= 20;
        }

        /// <summary>
        /// True only when the value is longer than limit, so an equal length passes; null throws.
        /// </summary>
        public bool IsValueTooLong(string value, int limit) => value.Length > limit;

        /// <summary>
        /// Password with at least 6 characters
        /// </summary>
        public bool IsPasswordValid(string password)
        {
            // Surrounding whitespace is not counted: "  abc  " has a trimmed length of 3 and
            // fails.
            return !string.IsNullOrWhiteSpace(password) && password.Trim().Length >= 6;
        }

        /// <summary>
        /// Check if password matches
        /// </summary>
        public bool IsPasswordMatch(string p1, string p2)
        {
            // Ordinal, case-sensitive equality; a null p1 throws, and a null p2 gives false.
            return p1.Equals(p2);
        }


        /// <summary>
        /// Check if mobile is provided
        /// </summary>
        public bool IsMobileNumberProvided(string mobile)
        {
            return !string.IsNullOrWhiteSpace(mobile);
        }

        /// <summary>
        /// Check if mobile number is valid
        /// </summary>
        public bool IsMobileNumberValid(string mobile)
        {
            // Admits 8 to 20 characters, digits and spaces only, so a plus sign or dashes fail;
            // null throws inside Match.
            var r = new Regex(@"^[\d ]{8,20}$",
                RegexOptions.IgnoreCase);
            var m = r.Match(mobile);
            return m.Success;
        }

        /// <summary>
        /// Check if email is valid
        /// </summary>
        public bool IsEmailValid(string email)
        {
            // Uses Android's built-in email pattern; the whitespace guard returns before null or
            // blank text reaches the matcher.
            return !string.IsNullOrWhiteSpace(email) && Patterns.EmailAddress.Matcher(email).Matches();
        }

        /// <summary>
        /// Check if some value is provided
        /// </summary>
        public bool IsValueProvided(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Check if card holder name is valid
        /// </summary>
        public bool IsCardHolderNameValid(string val)
        {
            // After trimming, the name must contain a space, so "A B" passes and "AB" fails; null
            // throws at Trim.
            var trimmedRef = val.Trim();
            return !string.IsNullOrWhiteSpace(trimmedRef) && trimmedRef.Contains(" ") && trimmedRef.Length >= 3;
        }

        public bool IsSameText(string firstString, string secondString)
        {
            // Ordinal and case-sensitive; two nulls compare equal and give true.
            return string.CompareOrdinal(firstString, secondString) == 0;
        }

        /// <summary>
        /// Strips spaces from the typed number and detects the card type. It then fills every out
        /// value: the display-spaced number, a mask showing the last four digits, the maximum
        /// length for the type, a Luhn result for partial or full input, completeness, and whether
        /// the type is missing from acceptedCardTypes. A refused type clears all outputs and
        /// returns early.
        /// </summary>
        public void ValidateCardNumber(string cardNumber, List<string> acceptedCardTypes, out string cardType, out string formattedCardNumber, out int maxCardLength, out bool isValidCardNumber, out bool isCompleteCardNumber, out string maskedCardNumber, out bool unAcceptedCardType)
        {
            var proposedCardNumber = cardNumber?.Clone().ToString();
            var card = new CreditCard { CardNumber = proposedCardNumber?.Replace(" ", "") };
            formattedCardNumber = card.CardNumber;
            unAcceptedCardType = false;
            // This en-US display name is the string every later comparison in the method matches
            // against.
            cardType = card.CardType.GetDisplayName("en-US");
            maskedCardNumber = $"**** **** **** {card.LastFourDigitsOfCardNumber}";
            // 19 stays the limit for unrecognised types and for Discover numbers whose prefix is
            // not listed below.
            maxCardLength = 19;

            // A null or empty list accepts every type, and only the six named types are checked
            // against a non-empty list, so an unrecognised type is never refused.
            if (acceptedCardTypes != null && acceptedCardTypes.Count > 0)
            {
                if (string.CompareOrdinal(cardType, "AmEx") == 0 ||
                    string.CompareOrdinal(cardType, "American Express") == 0 ||
                    string.CompareOrdinal(cardType, "JCB") == 0 ||
                    string.CompareOrdinal(cardType, "Visa") == 0 ||
                    string.CompareOrdinal(cardType, "MasterCard") == 0 ||
                    string.CompareOrdinal(cardType, "Discover") == 0)
                {
                    bool isAccepted = false;

                    foreach (var cardvalue in acceptedCardTypes)
                    {
                        // List entries may use the short codes AMEX and MC; any other entry must
                        // equal the display name ignoring case, so "visa" accepts Visa.
                        if (string.CompareOrdinal(cardType, "AmEx") == 0 ||
                            string.CompareOrdinal(cardType, "American Express") == 0)
                        {
                            if (string.CompareOrdinal(cardvalue.ToUpper(), "AMEX") == 0)
                            {
                                isAccepted = true;
                                break;
                            }
                        }
                        
                        if (string.CompareOrdinal(cardType, "MasterCard") == 0)
                        {
                            if (string.CompareOrdinal(cardvalue.ToUpper(), "MC") == 0)
                            {
                                isAccepted = true;
                                break;
                            }
                        }
                        
                        if (string.CompareOrdinal(cardType.ToUpper(), cardvalue.ToUpper()) == 0)
                        {
                            isAccepted = true;
                            break;
                        }
                    }

                    unAcceptedCardType = !isAccepted;

                    // A refused type ends with empty text, a max length of 0 and both flags false.
                    if (unAcceptedCardType)
                    {
                        isValidCardNumber = false;
                        isCompleteCardNumber = false;
                        formattedCardNumber = string.Empty;
                        maskedCardNumber = string.Empty;
                        maxCardLength = 0;
                        return;
                    }
                }
            }


            if (string.CompareOrdinal(cardType, "AmEx") == 0 ||
                string.CompareOrdinal(cardType, "American Express") == 0)
            {
                maxCardLength = card.CardType.NumberLength();
                if (card.CardNumber != null && card.CardNumber.Length == maxCardLength)
                {
                    formattedCardNumber = card.FormattedCardNumber;
                }
                else
                {
                    // Spaces go in from the right so the earlier index still points at raw digits:
                    // the 11 digits "37828224631" become "3782 822463 1".
                    if (formattedCardNumber?.Length > 10)
                        formattedCardNumber = formattedCardNumber.Insert(10, " ");
                    if (formattedCardNumber?.Length > 4)
                        formattedCardNumber = formattedCardNumber.Insert(4, " ");
                }


            }
            else
            {
                // JCB, Visa and MasterCard take their length from the card type; Discover does so
                // only for the listed prefixes.
                if (string.CompareOrdinal(cardType, "JCB") == 0)
                {
                    maxCardLength = card.CardType.NumberLength();
                }
                else if (string.CompareOrdinal(cardType, "Visa") == 0)
                {
                    maxCardLength = card.CardType.NumberLength();
                }
                else if (string.CompareOrdinal(cardType, "MasterCard") == 0)
                {
                    maxCardLength = card.CardType.NumberLength();
                }
                else if (string.CompareOrdinal(cardType, "Discover") == 0)
                {
                    if (formattedCardNumber?.StartsWith("6011") == true ||
                        formattedCardNumber?.StartsWith("622") == true ||
                        formattedCardNumber?.StartsWith("644") == true ||
                        formattedCardNumber?.StartsWith("645") == true ||
                        formattedCardNumber?.StartsWith("646") == true ||
                        formattedCardNumber?.StartsWith("647") == true ||
                        formattedCardNumber?.StartsWith("648") == true ||
                        formattedCardNumber?.StartsWith("649") == true ||
                        formattedCardNumber?.StartsWith("65") == true)
                    {
                        maxCardLength = card.CardType.NumberLength();
                    }
                }

                if (card.CardNumber != null && card.CardNumber.Length == maxCardLength)
                {
                    formattedCardNumber = card.FormattedCardNumber;
                }
                else
                {
                    // Other types are grouped in fours, again inserting from the right: 13 digits
                    // "4111111111111" become "4111 1111 1111 1".
                    if (formattedCardNumber?.Length > 12)
                        formattedCardNumber = formattedCardNumber.Insert(12, " ");
                    if (formattedCardNumber?.Length > 8)
                        formattedCardNumber = formattedCardNumber.Insert(8, " ");
                    if (formattedCardNumber?.Length > 4)
                        formattedCardNumber = formattedCardNumber.Insert(4, " ");
                }
            }

            // The Luhn helper returns true for any length other than maxCardLength, so a partial
            // number counts as valid until it is complete, and the length clause rejects overlong
            // input. A null number fails the lifted comparison.
            isValidCardNumber = IsValidLuhnForCreditCardNumber(card.CardNumber, maxCardLength) && card.CardNumber?.Length <= maxCardLength;
            isCompleteCardNumber = card.CardNumber != null && card.CardNumber.Length == maxCardLength;
        }
        /// <summary>
        /// Splits the typed expiry into month and year, shows it as "MM / Y…", and reports whether
        /// it is plausible so far and whether at least four characters were typed; blank input
        /// clears every output.
        /// </summary>
        public void ValidateCardExpiry(string cardExpiry, out string formattedCardExpiry, out string month,out string year, out bool isValidExpiry, out bool isCompleteExpiry)
        {
            if (string.IsNullOrWhiteSpace(cardExpiry))
            {
                formattedCardExpiry = string.Empty;
                month = string.Empty;
                year = string.Empty;
                isValidExpiry = false;
                isCompleteExpiry = false;

                return;
            }

            var proposedCardExpiry = cardExpiry.Clone().ToString();
            // Only whitespace and slashes are removed; any other character is kept: "12 / 25"
            // becomes "1225".
            string justDigits = (proposedCardExpiry.ToCharArray().Where(c => !char.IsWhiteSpace(c) && c != '/').Select(c=>c.ToString() ).Aggregate(string.Empty, (a, b) => a + b));
            formattedCardExpiry = justDigits;


            // The first two characters are the month and the rest the year: "1225" gives month
            // "12", year "25" and the display text "12 / 25".
            if (justDigits.Length >= 2)
            {
                month = justDigits.Substring(0, 2);
                year = justDigits.Substring(2);

                if(justDigits.Length>2)
                    formattedCardExpiry = formattedCardExpiry.Insert(2, " / ");
            }
            else
            {
                month = justDigits.Substring(0);
                year = "";
             }
            
            isValidExpiry = IsValidExpiry(month, year);

            // For full-length input the partial check repeats the same date test, so a complete
            // expired date stays invalid; only shorter input gets the looser month test.
            if (!isValidExpiry)
            {
                isValidExpiry=IsPartialValidExpiry(month, year);                
            }

            if (isValidExpiry)
            {
                // A lone digit above 1 cannot start a two-digit month, so "5" is shown as "05",
                // while month itself stays "5"; "1" is left alone because 10 to 12 may follow.
                if (month?.Length == 1 && year.Length == 0)
                    if (int.TryParse(month, out int monthValue) && monthValue > 1)
                        formattedCardExpiry = month.PadLeft(2,'0');
            }

            // Complete once four characters remain, whether or not they form a valid date.
            isCompleteExpiry = justDigits.Length >= 4;
        }

        /// <summary>
        /// The expected CVV length comes from the card type detected in the number; with no number
        /// it reports 4 and returns false, and a null cardCvv throws once a number is present.
        /// </summary>
        public bool IsValidCVV(string cardCvv,string formattedCardNumber,out int validLength)
        {
            var proposedCardNumber = formattedCardNumber?.Replace(" ", "");

            validLength = 4;

            if(string.IsNullOrWhiteSpace(proposedCardNumber) || proposedCardNumber.Length==0)
            {
                return false;
            }
            
            var card = new CreditCard { CardNumber = proposedCardNumber };

            validLength = card.CardType.CvvLength();
            return cardCvv.Length == card.CardType.CvvLength();
        }

        /// <summary>
        /// The Luhn test runs only when the length equals maxCardLength, or is at least
        /// minCardLength when that is above zero; every other length, including null, returns true.
        /// </summary>
        private bool IsValidLuhnForCreditCardNumber(string cardNumber, int maxCardLength, int minCardLength = 0)
        {
            if (cardNumber?.Length == maxCardLength || (minCardLength > 0 && cardNumber?.Length >= minCardLength))
            {
                if (cardNumber != null && cardNumber.Any(c => !char.IsDigit(c)))
                {
                    return false;
                }

                // From the right, the shift doubles every second digit, and doubled values over 9
                // lose 9: "79927398713" sums to 70 and passes.
                int sum = cardNumber.Select((c, i) => (int)(c - '0') << (cardNumber.Length - i - 1 & 1)).Select(n => n > 9 ? n - 9 : n).Sum();
                // An all-zero number sums to 0 and is rejected even though 0 is divisible by 10.
                return sum % 10 == 0 && sum > 0;
            }
            return true;
        }

        /// <summary>
        /// A full check needs a two-character month and a two- or four-character year before the
        /// date test runs.
        /// </summary>
        public bool IsValidExpiry(string monthString, string yearString)
        {
            if (IsValidExpiryLength(monthString, yearString))
			{
                return IsValidExpiryDate(monthString, yearString);	
			}

			return false;
		}

		private bool IsValidExpiryLength(string monthString, string yearString)
		{
			return monthString.Length == 2 &&
						 (yearString.Length == 2 || yearString.Length == 4);
		}

		private bool IsValidExpiryDate(string monthString, string yearString)
		{
			var year = 0;
            var isMonthParsed = false;

            // The month must parse and lie in 1 to 12 before the year is parsed.
            isMonthParsed = int.TryParse(monthString, out int month);

            if (isMonthParsed)
            {
                if (month <= 0 || month > 12)
                    isMonthParsed = false;
            }

			if (isMonthParsed)
			{
				isMonthParsed = int.TryParse(yearString, out year);
			}

			return isMonthParsed && IsValidWithMonthYear(month, year);
		}

		/// <summary>
		/// Compares the year with the last two digits of the local current year Y. Year Y+1 passes
		/// and Y-1 fails, and in year Y the month must not be earlier than the current month. A
		/// four-digit year of 100 or more is always above Y and passes.
		/// </summary>
		private bool IsValidWithMonthYear(int month, int year)
		{
			var now = DateTime.Now;
            var isValidYear = false;

			if (now.Year % 100 < year)
			{
				isValidYear = true;
			}
			else if (now.Year % 100 == year)
			{
				isValidYear = now.Month <= month;
			}

            return isValidYear;		
		}

		/// <summary>
		/// Lengths that the full check rejects are accepted when the month parses to at most 12 and
		/// the year has at most four characters. The year is not parsed here, so "5" alone or "12"
		/// with year "2" passes.
		/// </summary>
		private bool IsPartialValidExpiry(string monthString, string yearString)
		{
			if (IsValidExpiryLength(monthString, yearString))
			{
				return IsValidExpiryDate(monthString, yearString);
			}

            var isMonthParsed = int.TryParse(monthString, out int month);

            if(isMonthParsed)
                isMonthParsed = month <= 12 &&  yearString.Length <= 4;

            return isMonthParsed;
		}
    }
}
