using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Split-payment record; the two phone properties and UserName carry JsonIgnore, so JSON
    /// serialization skips them while Clone still carries UserName over.
    /// </summary>
    public class SplitPayment : ICloneable
    {
        public string Token { get; set; }
        public string Mobile { get; set; }
        public SplitPaymentRequestStatusType RequestStatus { get; set; }
        public string UserID { get; set; }
        public decimal AuthorisedAmount { get; set; }

        [JsonIgnore]
        public string MatchingPhoneNumber
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Mobile))
                {
                    return string.Empty;
                }

                // The plus survives only when it is the very first character, so " +44 1" yields
                // "441".
                bool hadPlus = Mobile.StartsWith("+");
                string ret = Regex.Replace(Mobile, "[^0-9]", "");
                // Input with no digits, such as "+ -", gives an empty string rather than a lone
                // "+".
                if (string.IsNullOrWhiteSpace(ret))
                {
                    return "";
                }

                if (!hadPlus)
                {
                    return ret;
                }

                // For example "+44 (20) 7946-0" becomes "+442079460".
                return "+" + ret;
            }
        }

        [JsonIgnore]
        public string MatchingPhoneNumberEx
        {
            get {
                // Keeps the last nine characters, e.g. "+441234567890" gives "234567890"; the "+"
                // counts toward length, so "+12345678" is returned whole.
                if (MatchingPhoneNumber?.Length >= 9)
                    return MatchingPhoneNumber.Substring(Math.Max(MatchingPhoneNumber.Length - 9, 0));
                return "";
            }
        }

        [JsonIgnore]
        public string UserName { get; set; }

        /// <summary>
        /// New instance with the same values, UserName included; both phone properties recompute
        /// from the copied Mobile.
        /// </summary>
        public object Clone()
        {
            return new SplitPayment()
            {
                Token = Token?.Clone() as string,
                Mobile = Mobile?.Clone() as string,
                RequestStatus = RequestStatus,
                UserID = UserID?.Clone() as string,
                AuthorisedAmount = AuthorisedAmount,
                UserName = UserName?.Clone() as string
            };
        }
    }
}
