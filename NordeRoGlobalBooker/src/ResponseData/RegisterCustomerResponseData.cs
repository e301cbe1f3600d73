/*
 * Adds a session token, a flag for verification text, the payment methods and the default payment
 * gateway settings to CustomerConfiguration.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class RegisterCustomerResponseData : CustomerConfiguration
    {
        public string SessionToken { get; set; }

        public bool IsVerificationTextEnabled { get; set; } 
        public List<BookingPaymentMethod> PaymentMethods { get; set; }
        public PaymentGatewaySettings DefaultPaymentGatewaySettings { get; set; }
    }
}
