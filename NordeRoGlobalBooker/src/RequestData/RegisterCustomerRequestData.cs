/*
 * Registration body holding home details, the customer record, a password and a promo code. The
 * constructor creates AppDetails and GroupDetails, so callers find both already set.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class RegisterCustomerRequestData : HomeDetails
    {
        public RegisterCustomerRequestData() : base()
        {
            AppDetails = new AppDetails();
            GroupDetails = new SystemGroupDetails();
        }

        public CustomerDetailsMain Customer { get; set; }

        public string Password { get; set; }
        public string PromoCode { get; set; }
    }
}
