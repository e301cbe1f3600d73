/*
 * Holds the account and user numbers and PINs sent to authenticate a booking account, taken from
 * an AccountDetails.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class AuthenticateAccountRequestData
    {
        /// <summary>
        /// Each value is read from account with ?. on the string, so a null field stays null;
        /// account itself must not be null, or reading its members throws.
        /// </summary>
        public AuthenticateAccountRequestData(AccountDetails account)
        {
            this.AccountNumber = account.AccountNumber?.Clone() as string;
            this.AccountPIN = account.AccountPIN?.Clone() as string;

            this.UserNumber = account.UserNumber?.Clone() as string;
            this.UserPIN = account.UserPIN?.Clone() as string;
        }

        public string AccountNumber { get; set; }

        public string AccountPIN { get; set; }

        public string UserNumber { get; set; }

        public string UserPIN { get; set; }
    }
}
