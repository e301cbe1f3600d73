/*
 * Wraps a customer's booking defaults and account for a request to change the defaults.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ChangeCustomerDefaultsRequestData
    {
        public CustomerBookingDefaults BookingDefaults { get; set; }
        public AccountDetails Account { get; set; } 
        /// <summary>
        /// Each argument goes through ?.Clone() and an as cast, so a null argument gives a null
        /// property, and so does a Clone result of another type.
        /// </summary>
        public ChangeCustomerDefaultsRequestData(CustomerBookingDefaults customerDefaults, AccountDetails accountDetails)
        {
            this.BookingDefaults = (customerDefaults?.Clone() as CustomerBookingDefaults);
            this.Account = (accountDetails?.Clone() as AccountDetails);
        }
    }
}
