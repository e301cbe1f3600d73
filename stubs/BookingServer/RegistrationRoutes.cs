/*
 * Registers the booking API's sign-up routes against ServerStore. A new customer gets a session
 * and a verification code written to the console straight away. Later calls find the unverified
 * customer by Email, or, for mobile confirmation, by session or by code, and clear the code once
 * it matches.
 */
using System.Linq;

namespace BookingServer
{
    /// <summary>
    /// Registration: sign-up, the verification code and its checks.
    /// </summary>
    public static class RegistrationRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("Registration/RegisterCustomer", call =>
            {
                var details = call.Data?["Customer"]?.DeepClone().AsObject() ?? throw new ApiError("No customer details were sent.");
                if (store.FindCustomer((string)details["Email"]) != null)
                {
                    throw new ApiError("An account with this email address already exists.");
                }
                details["IsVerified"] = false;
                var customer = store.AddCustomer(details, (string)call.Data["Password"]);
                store.NewCode(customer);
                return new
                {
                    SessionToken = store.StartSession(customer),
                    Message = "We have sent you a verification code.",
                    Customer = customer.Details,
                    TaxiCompany = store.Data["TaxiCompany"],
                    RemoteSettings = store.Data["RemoteSettings"],
                    IsVerificationTextEnabled = true,
                    PaymentMethods = new[] { 1, 2, 3 },
                    DefaultPaymentGatewaySettings = store.Data["PaymentGateways"].AsArray().FirstOrDefault(g => (bool)g["IsActive"])
                };
            }, true);

            api.Add("Registration/ResendVerification", call =>
            {
                store.NewCode(Registering(store, call));
                return new { IsSent = true };
            }, true);

            api.Add("Registration/VerifyCustomer", call =>
            {
                var customer = Registering(store, call);
                Verify(customer, (string)call.Data["EnteredVerificationText"]);
                return new { Message = "Thank you, your account is verified.", Customer = customer.Details };
            }, true);

            api.Add("Registration/CancelRegistration", call =>
            {
                var customer = Registering(store, call);
                store.Customers.Remove(customer);
                foreach (var token in store.Sessions.Where(s => s.Value == customer).Select(s => s.Key).ToList())
                {
                    store.Sessions.Remove(token);
                }
                return new { Message = "Your registration has been cancelled." };
            }, true);

            api.Add("Registration/ConfirmMobileVerificationCode", call =>
            {
                var code = (string)call.Data?["VerificationCode"];
                var customer = call.Customer ?? store.Customers.FirstOrDefault(c => code != null && c.VerificationCode == code);
                Verify(customer, code);
                return new { };
            }, true);
        }

        /// <summary>
        /// The not yet verified customer named by the Email of the request.
        /// </summary>
        private static StoredCustomer Registering(ServerStore store, ApiCall call)
        {
            var customer = store.FindCustomer((string)call.Data?["Email"]) ?? throw new ApiError("No account was found for this email address.");
            if ((bool)customer.Details["IsVerified"])
            {
                throw new ApiError("This account is already verified.");
            }
            return customer;
        }

        private static void Verify(StoredCustomer customer, string code)
        {
            if (customer?.VerificationCode == null || customer.VerificationCode != code?.Trim())
            {
                throw new ApiError("The verification code is not correct.");
            }
            customer.VerificationCode = null;
            customer.Details["IsVerified"] = true;
        }
    }
}
