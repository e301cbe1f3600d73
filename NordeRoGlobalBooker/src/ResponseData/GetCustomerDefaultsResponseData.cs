/*
 * Returns the customer's booking defaults.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetCustomerDefaultsResponseData
    {
        public CustomerBookingDefaults BookingDefaults { get; set; }
    }
}
