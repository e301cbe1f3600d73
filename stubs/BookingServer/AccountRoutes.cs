using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// Business accounts: checking an account number and PIN, what an account needs, and the
    /// account linked to the customer.
    /// </summary>
    public static class AccountRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("Account/Authenticate", call =>
            {
                FindAccount(store, call.Data, true);
                return new { Authenticated = true };
            });

            api.Add("Account/GetRequiredDetails", call =>
            {
                var details = FindAccount(store, call.Data, false).DeepClone().AsObject();
                details.Remove("AccountPIN");
                details.Remove("UserPIN");
                return details;
            });

            api.Add("Customer/GetAccountDetails", call =>
            {
                var account = call.Customer.Account == null ? null : FindAccount(store, call.Customer.Account, false);
                return new
                {
                    Account = call.Customer.Account,
                    CostCentres = account?["CostCentres"] ?? new JsonArray(),
                    FixedRuns = account?["FixedRuns"] ?? new JsonArray()
                };
            });

            api.Add("Customer/ChangeAccountDetails", call =>
            {
                FindAccount(store, call.Data, true);
                call.Customer.Account = call.Data.DeepClone().AsObject();
                call.Customer.Details["RevalidateAccount"] = false;
                return new { Customer = call.Customer.Details };
            });
        }

        /// <summary>
        /// The business account with the sent number; with checkPins, the sent PINs (and the user
        /// number where the account needs one) must match too.
        /// </summary>
        private static JsonNode FindAccount(ServerStore store, JsonNode sent, bool checkPins)
        {
            var account = store.Data["BusinessAccounts"].AsArray().FirstOrDefault(a => (string)a["AccountNumber"] == ((string)sent?["AccountNumber"])?.Trim())
                ?? throw new ApiError("This account number is not known.");
            if (checkPins && ((bool)account["AccountPinRequired"] && (string)account["AccountPIN"] != (string)sent["AccountPIN"]
                || (bool)account["UserNumberRequired"] && (string)account["UserNumber"] != (string)sent["UserNumber"]
                || (bool)account["UserPinRequired"] && (string)account["UserPIN"] != (string)sent["UserPIN"]))
            {
                throw new ApiError("The account number or PIN is not correct.");
            }
            return account;
        }
    }
}
