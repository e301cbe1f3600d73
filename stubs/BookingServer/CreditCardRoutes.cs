using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// CreditCard: the customer's registered cards, kept per area. The card itself is registered
    /// with the payment gateway before the app sends it here.
    /// </summary>
    public static class CreditCardRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("CreditCard/Get", call => new { RegisteredCards = call.Customer.Cards[call.Area] });

            api.Add("CreditCard/Add", call =>
            {
                var cards = call.Customer.Cards[call.Area];
                var card = call.Data?["Registration"]?.DeepClone().AsObject() ?? throw new ApiError("No card was sent.");
                var details = call.Data["Details"];
                // The gateways' settings make the app send the card unencrypted, so no KeyVersion is
                // kept and the app reads the card back with its unencrypted logic.
                foreach (var name in new[] { "MaskedCardNumber", "ExpiryMonth", "ExpiryYear", "EncryptedExpiryMonth", "EncryptedExpiryYear" })
                {
                    if (details?[name] != null)
                    {
                        card[name] = details[name].DeepClone();
                    }
                }
                card["Identifier"] = store.NextId();
                card["CardPaymentGatewayActive"] = true;
                card["IsDefault"] = cards.Count == 0 || ((bool?)card["IsDefault"] ?? false);
                cards.Add(card);
                KeepOneDefault(cards, card);
                return new { RegisteredCards = cards };
            });

            api.Add("CreditCard/Remove", call =>
            {
                var cards = call.Customer.Cards[call.Area];
                var card = Find(call);
                cards.Remove(card);
                if (cards.Count > 0 && !cards.Any(c => (bool)c["IsDefault"]))
                {
                    cards[0]["IsDefault"] = true;
                }
                return new { Message = "The card has been removed.", RegisteredCards = cards };
            });

            api.Add("CreditCard/Update", call =>
            {
                var card = Find(call);
                var sent = call.Data["Registration"];
                card["CardName"] = sent["CardName"]?.DeepClone() ?? card["CardName"]?.DeepClone();
                card["IsDefault"] = (bool?)sent["IsDefault"] ?? false;
                KeepOneDefault(call.Customer.Cards[call.Area], card);
                return new { Message = "The card has been saved.", RegisteredCards = call.Customer.Cards[call.Area] };
            });
        }

        private static JsonObject Find(ApiCall call)
        {
            var id = (string)call.Data?["Registration"]?["Identifier"];
            return call.Customer.Cards[call.Area].FirstOrDefault(c => (string)c["Identifier"] == id) ?? throw new ApiError("This card was not found.");
        }

        /// <summary>
        /// When the card is the default, the others stop being it.
        /// </summary>
        private static void KeepOneDefault(List<JsonObject> cards, JsonObject card)
        {
            if ((bool)card["IsDefault"])
            {
                foreach (var other in cards.Where(c => c != card))
                {
                    other["IsDefault"] = false;
                }
            }
        }
    }
}
