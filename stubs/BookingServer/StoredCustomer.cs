using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// A customer and what the server keeps for them. Lists indexed by area hold the home (0) and
    /// roaming (1) entries apart.
    /// </summary>
    public class StoredCustomer
    {
        /// <summary>
        /// The customer as the app reads it (CustomerDetails).
        /// </summary>
        public JsonObject Details { get; set; }

        public string Password { get; set; }

        public string VerificationCode { get; set; }

        /// <summary>
        /// The linked business account (AccountDetails), or null.
        /// </summary>
        public JsonObject Account { get; set; }

        public List<JsonObject>[] Favourites { get; } = { new List<JsonObject>(), new List<JsonObject>() };

        public List<JsonObject>[] Cards { get; } = { new List<JsonObject>(), new List<JsonObject>() };

        public JsonObject[] Defaults { get; } = new JsonObject[2];

        /// <summary>
        /// Parent tracker contacts (TrackMyTaxiData).
        /// </summary>
        public List<JsonObject> Contacts { get; } = new List<JsonObject>();

        /// <summary>
        /// The promo codes the customer has checked (CustomerPromocode).
        /// </summary>
        public List<JsonObject> PromoCodes { get; } = new List<JsonObject>();

        /// <summary>
        /// The last push notification settings the app sent for the customer, or null.
        /// </summary>
        public JsonObject PushRegistration { get; set; }

        /// <summary>
        /// The last app rating the customer gave, or null.
        /// </summary>
        public JsonObject AppRating { get; set; }

        public string Email => (string)Details["Email"];

        public string ID => (string)Details["CustomerID"];
    }
}
