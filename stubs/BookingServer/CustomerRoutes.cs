using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// Customer and AppSettings: profile, terms, favourites, booking defaults, promotions, app
    /// rating, mobile verification and the parent tracker contacts.
    /// </summary>
    public static class CustomerRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("Customer/ChangeDetails", call =>
            {
                var other = store.FindCustomer((string)call.Data?["Email"]);
                if (other != null && other != call.Customer)
                {
                    throw new ApiError("An account with this email address already exists.");
                }
                foreach (var (name, value) in call.Data.AsObject())
                {
                    call.Customer.Details[name] = value?.DeepClone();
                }
                return new { Message = "Your details have been saved.", Customer = call.Customer.Details };
            });

            api.Add("AppSettings/AcceptTermsAndConditions", call =>
            {
                call.Customer.Details["TAndCAccepted"] = (bool?)call.Data?["TermsAndConditionsAccepted"] ?? false;
                return new { };
            });

            #region Favourites

            api.Add("Customer/GetFavourites", call => new { Favourites = BookingApi.Stamped(call.Customer.Favourites[call.Area], call.Data?["DataStamp"]) });

            api.Add("Customer/AddFavourite", call =>
            {
                var favourites = call.Customer.Favourites[call.Area];
                var name = CheckName(favourites, null, (string)call.Data?["Name"]);
                favourites.Add(new JsonObject
                {
                    ["Identifier"] = store.NextId(),
                    ["Name"] = name,
                    ["IsHome"] = call.Area == 0,
                    ["Address"] = call.Data["Address"]?.DeepClone()
                });
                return new { Message = $"{name} was added to your favourites.", Favourites = BookingApi.Stamped(favourites, null) };
            });

            api.Add("Customer/UpdateFavourite", call =>
            {
                var (favourites, favourite) = FindFavourite(call);
                favourite["Name"] = CheckName(favourites, favourite, (string)call.Data["Name"]);
                favourite["Address"] = call.Data["Address"]?.DeepClone() ?? favourite["Address"]?.DeepClone();
                return new { Message = "Your favourite has been saved.", Favourites = BookingApi.Stamped(favourites, null) };
            });

            api.Add("Customer/DeleteFavourite", call =>
            {
                var (favourites, favourite) = FindFavourite(call);
                favourites.Remove(favourite);
                return new { Message = "Your favourite has been deleted.", Favourites = BookingApi.Stamped(favourites, null) };
            });

            #endregion

            #region Defaults

            api.Add("Customer/GetDefaults", call =>
            {
                var fleet = store.Areas[call.Area]["Fleets"].AsArray().First(f => (bool)f["IsDefault"]);
                var defaults = call.Customer.Defaults[call.Area] ??= new JsonObject
                {
                    ["PaymentMethod"] = fleet["DefaultPaymentMethod"].DeepClone(),
                    ["FleetID"] = fleet["Identifier"].DeepClone(),
                    ["CarTypeID"] = fleet["DefaultCarTypeID"].DeepClone(),
                    ["FareType"] = 0,
                    ["AllowFreeFormRemarks"] = true
                };
                defaults["IsAccountAvailable"] = call.Customer.Account != null;
                return new { BookingDefaults = defaults };
            });

            api.Add("Customer/ChangeDefaults", call =>
            {
                call.Customer.Defaults[call.Area] = call.Data?["BookingDefaults"]?.DeepClone().AsObject() ?? throw new ApiError("No booking defaults were sent.");
                if (call.Data["Account"] is JsonObject account && !string.IsNullOrEmpty((string)account["AccountNumber"]))
                {
                    call.Customer.Account = account.DeepClone().AsObject();
                }
                return new { };
            });

            #endregion

            #region Promotions and rating

            api.Add("Customer/VerifyPromoCode", call =>
            {
                var promo = PromoCodeEntry(store.PromoCode((string)call.Data?["PromoCode"]));
                if (!call.Customer.PromoCodes.Any(p => (string)p["Identifier"] == (string)promo["Identifier"]))
                {
                    call.Customer.PromoCodes.Add(promo);
                }
                return new { Message = (string)promo["Detail"] };
            });

            api.Add("Customer/GetPromoCodes", call => new
            {
                CurrentPromotions = BookingApi.Stamped(store.Data["PromoCodes"].AsArray().Select(PromoCodeEntry), call.Data?["CurrentPromotionsDataStamp"]),
                CustomerPromocodes = BookingApi.Stamped(call.Customer.PromoCodes, call.Data?["CustomerPromocodesDataStamp"]),
                PaybackCreditStatus = BookingApi.Stamped(store.Data["PaybackCreditStatus"], call.Data?["PaybackCreditStatusDataStamp"])
            });

            api.Add("Customer/GetPromotionCampaignDetails", call => new
            {
                PromotionCampaign = BookingApi.Stamped(store.Data["PromotionCampaign"], call.Data?["DataStamp"])
            });

            api.Add("Customer/CreateAppRating", call =>
            {
                Console.WriteLine($"App rating from {call.Customer.Email}: {call.Data?["Rating"]} {call.Data?["Comments"]}");
                call.Customer.AppRating = call.Data?.DeepClone().AsObject();
                return new { Message = "Thank you for rating the app." };
            });

            api.Add("Customer/VerifyMobile", call =>
            {
                store.NewCode(call.Customer);
                return new { };
            });

            #endregion

            #region Parent tracker

            api.Add("Customer/TrackMyTaxiRetrievePhoneNumbers", call => new
            {
                MobileNumbers = BookingApi.Stamped(call.Customer.Contacts, call.Data?["DataStamp"])
            });

            api.Add("Customer/TrackMyTaxiAddPhoneNumbers", call =>
            {
                if (!int.TryParse((string)call.Data?["PIN"], out var pin))
                {
                    throw new ApiError("The PIN must be a number.");
                }
                foreach (var mobile in call.Data["MobileNumbers"]?.AsArray().Select(m => (string)m) ?? Enumerable.Empty<string>())
                {
                    if (!call.Customer.Contacts.Any(c => (string)c["Mobile"] == mobile))
                    {
                        call.Customer.Contacts.Add(new JsonObject { ["ID"] = int.Parse(store.NextId()), ["Mobile"] = mobile, ["PIN"] = pin, ["FailedDeleteAttempt"] = 0 });
                    }
                }
                return new { Message = "Your contacts have been added.", MobileNumbers = BookingApi.Stamped(call.Customer.Contacts, null) };
            });

            api.Add("Customer/TrackMyTaxiRemovePhoneNumber", call =>
            {
                var contact = FindContact(call);
                if (((int)contact["PIN"]).ToString() != ((string)call.Data["PIN"])?.Trim())
                {
                    contact["FailedDeleteAttempt"] = (int)contact["FailedDeleteAttempt"] + 1;
                    throw new ApiError("The PIN is not correct.");
                }
                call.Customer.Contacts.Remove(contact);
                return new { Message = "The contact has been removed.", MobileNumbers = BookingApi.Stamped(call.Customer.Contacts, null) };
            });

            api.Add("Customer/TrackMyTaxiForgotPin", call =>
            {
                FindContact(call);
                return new { Message = $"The PIN has been sent to {call.Customer.Details["ContactNumber"]}." };
            });

            #endregion
        }

        /// <summary>
        /// The trimmed name, or a business error when it is blank or another favourite has it.
        /// </summary>
        private static string CheckName(List<JsonObject> favourites, JsonObject favourite, string name)
        {
            name = name?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                throw new ApiError("Please enter a name for this favourite.");
            }
            if (favourites.Any(f => f != favourite && string.Equals((string)f["Name"], name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ApiError("A favourite with this name already exists.");
            }
            return name;
        }

        /// <summary>
        /// The favourite named by the Identifier of the request, in whichever area it is kept.
        /// </summary>
        private static (List<JsonObject> Favourites, JsonObject Favourite) FindFavourite(ApiCall call)
        {
            var id = (string)call.Data?["Identifier"];
            var favourites = call.Customer.Favourites.FirstOrDefault(l => l.Any(f => (string)f["Identifier"] == id)) ?? throw new ApiError("This favourite was not found.");
            return (favourites, favourites.First(f => (string)f["Identifier"] == id));
        }

        /// <summary>
        /// A promo code of data.json as the app reads it (CustomerPromocode).
        /// </summary>
        private static JsonObject PromoCodeEntry(JsonNode promo) =>
            new JsonObject { ["Identifier"] = (string)promo["Code"], ["PromotionCode"] = (string)promo["Code"], ["Detail"] = (string)promo["Message"] };

        private static JsonObject FindContact(ApiCall call) =>
            call.Customer.Contacts.FirstOrDefault(c => (int)c["ID"] == (int?)call.Data?["ID"]) ?? throw new ApiError("This contact was not found.");
    }
}
