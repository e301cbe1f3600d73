using System.Linq;

namespace BookingServer
{
    /// <summary>
    /// AppSession: log in and out, passwords, host configuration, remarks, share and push settings.
    /// </summary>
    public static class AppSessionRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("AppSession/Login", call =>
            {
                var customer = store.FindCustomer((string)call.Data?["UserName"] ?? (string)call.Data?["Email"]);
                if (customer == null || customer.Password != (string)call.Data["Password"])
                {
                    throw new ApiError("The email address or password is not correct.");
                }
                return LoginReply(store, customer);
            }, true);

            api.Add("AppSession/OpenAuthLogin", call =>
            {
                var sent = call.Data?["Customer"];
                var userID = (string)sent?["OAuthProviderUserID"];
                var customer = store.FindCustomer((string)sent?["Email"])
                    ?? store.Customers.FirstOrDefault(c => userID != null && (string)c.Details["OAuthProviderUserID"] == userID)
                    ?? throw new ApiError("No account was found for this Facebook user.", 3);
                customer.Details["IsOpenAuthCustomer"] = true;
                customer.Details["OAuthProviderUserID"] = userID;
                customer.Details["OAuthProviderType"] = sent?["OAuthProviderType"]?.DeepClone() ?? 0;
                return LoginReply(store, customer);
            }, true);

            api.Add("AppSession/Logout", call =>
            {
                if (call.Token != null)
                {
                    store.Sessions.Remove(call.Token);
                }
                return new { LoggedOut = true };
            }, true);

            api.Add("AppSession/SendForgottenPasswordEmail", call =>
            {
                // No email is sent here; the reply only names the customer's address, though its
                // message says an email went out.
                var customer = store.FindCustomer((string)call.Data?["Email"]) ?? throw new ApiError("No account was found for this email address.");
                return new { Message = $"We have sent an email to {customer.Email} to reset your password.", NotificationType = 0 };
            }, true);

            api.Add("AppSession/ChangePassword", call =>
            {
                if (call.Customer.Password != (string)call.Data?["Password"])
                {
                    throw new ApiError("The current password is not correct.");
                }
                call.Customer.Password = (string)call.Data["NewPassword"];
                return new { Message = "Your password has been changed." };
            });

            api.Add("AppSession/GetHostConfiguration", call => new
            {
                HostSettings = store.Data["HostSettings"],
                Fleets = BookingApi.Stamped(store.Areas[call.Area]["Fleets"], call.Data?["FleetsDataStamp"])
            });

            api.Add("AppSession/GetRemarks", call => new { Remarks = BookingApi.Stamped(store.Data["Remarks"], call.Data?["DataStamp"]) });

            api.Add("AppSession/GetShareAppDetails", call => store.Data["ShareApp"]);

            api.Add("AppSession/ConfigurePushNotifications", call =>
            {
                call.Customer.PushRegistration = call.Data?.DeepClone().AsObject();
                return new { };
            });
        }

        /// <summary>
        /// The reply of a login: a new session token with the customer and the settings the app keeps.
        /// </summary>
        public static object LoginReply(ServerStore store, StoredCustomer customer) => new
        {
            SessionToken = store.StartSession(customer),
            Customer = customer.Details,
            TaxiCompany = store.Data["TaxiCompany"],
            RemoteSettings = store.Data["RemoteSettings"]
        };
    }
}
