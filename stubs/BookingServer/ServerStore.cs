using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// The server's state, kept in memory for the life of the process, and the fixed data read
    /// from data.json. Callers hold the store's lock while they use it.
    /// </summary>
    public class ServerStore
    {
        private readonly Random _random = new Random();
        private int _lastId = 100000;

        public JsonObject Data { get; private set; }

        /// <summary>
        /// The home area (0) and the roaming area (1).
        /// </summary>
        public JsonArray Areas => Data["Areas"].AsArray();

        public List<StoredCustomer> Customers { get; } = new List<StoredCustomer>();

        public Dictionary<string, StoredCustomer> Sessions { get; } = new Dictionary<string, StoredCustomer>();

        /// <summary>
        /// Bookings by identifier, with the customer who made them.
        /// </summary>
        public Dictionary<string, (StoredCustomer Owner, JsonObject Booking)> Bookings { get; } = new Dictionary<string, (StoredCustomer Owner, JsonObject Booking)>();

        /// <summary>
        /// Split fare request tokens and the booking each one belongs to.
        /// </summary>
        public Dictionary<string, string> SplitTokens { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The log messages the app has sent (LogType, BookingIdentifier, Message).
        /// </summary>
        public List<JsonObject> LogMessages { get; } = new List<JsonObject>();

        public static ServerStore Load(string path)
        {
            var store = new ServerStore { Data = JsonNode.Parse(File.ReadAllText(path)).AsObject() };
            foreach (var seed in store.Data["Customers"].AsArray())
            {
                store.AddCustomer(seed["Customer"].DeepClone().AsObject(), (string)seed["Password"]);
            }
            return store;
        }

        /// <summary>
        /// A new numeric identifier, unique in this process.
        /// </summary>
        public string NextId() => (++_lastId).ToString(CultureInfo.InvariantCulture);

        public StoredCustomer FindCustomer(string email) =>
            Customers.FirstOrDefault(c => string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Adds a customer, unverified unless the details say otherwise.
        /// </summary>
        public StoredCustomer AddCustomer(JsonObject details, string password)
        {
            var id = NextId();
            details["CustomerID"] = id;
            details["CreditCardCustomerID"] = "CC" + id;
            details["IsActive"] = true;
            details["IsVerified"] ??= false;
            details["Settings"] ??= new JsonObject { ["EmailOnApproach"] = false, ["SMSOnApproach"] = true, ["SoundOnAccept"] = true, ["SoundOnApproach"] = true };
            var customer = new StoredCustomer { Details = details, Password = password };
            Customers.Add(customer);
            return customer;
        }

        /// <summary>
        /// Issues a session token for the customer.
        /// </summary>
        public string StartSession(StoredCustomer customer)
        {
            var token = Guid.NewGuid().ToString();
            Sessions[token] = customer;
            return token;
        }

        /// <summary>
        /// Makes a new 6-digit verification code and writes it to the console, where the user of
        /// the host example reads it.
        /// </summary>
        public void NewCode(StoredCustomer customer)
        {
            customer.VerificationCode = _random.Next(0, 1000000).ToString("D6", CultureInfo.InvariantCulture);
            Console.WriteLine($"Verification code for {customer.Email}: {customer.VerificationCode}");
        }

        /// <summary>
        /// The index of the area whose boundary holds the point, or -1.
        /// </summary>
        public int AreaAt(JsonNode location)
        {
            for (var i = 0; location != null && i < Areas.Count; i++)
            {
                if (Geo.Inside(Areas[i]["Boundary"], location))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The fleet named by a {Identifier, Name} pair, else the home area's default fleet.
        /// </summary>
        public JsonNode Fleet(JsonNode fleet) =>
            Areas.SelectMany(a => a["Fleets"].AsArray()).FirstOrDefault(f => (string)f["Identifier"] == (string)fleet?["Identifier"])
            ?? Areas[0]["Fleets"].AsArray().First(f => (bool)f["IsDefault"]);

        /// <summary>
        /// Addresses whose name or text holds the search text, ignoring case.
        /// </summary>
        public List<JsonNode> FindAddresses(string text) =>
            Data["Addresses"].AsArray().Where(a => ((string)a["FullTextAddress"]).Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();

        public JsonNode Address(string placeID) =>
            Data["Addresses"].AsArray().FirstOrDefault(a => a["PlaceID"].ToJsonString() == placeID);

        /// <summary>
        /// The address nearest the location, or null when none is within a kilometre.
        /// </summary>
        public JsonNode NearestAddress(JsonNode location) =>
            Data["Addresses"].AsArray().Where(a => Geo.Km(a["GEOLocation"], location) <= 1).MinBy(a => Geo.Km(a["GEOLocation"], location));

        /// <summary>
        /// The promo code entry from data.json, or a business error for an unknown code.
        /// </summary>
        public JsonNode PromoCode(string code) =>
            Data["PromoCodes"].AsArray().FirstOrDefault(p => string.Equals((string)p["Code"], code?.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? throw new ApiError("This promo code is not valid.");
    }
}
