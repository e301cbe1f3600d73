using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// One request to the booking API as a route handler sees it.
    /// </summary>
    public class ApiCall
    {
        /// <summary>
        /// The body's Data member, or null when the request has none.
        /// </summary>
        public JsonNode Data { get; set; }

        /// <summary>
        /// The identifier after Controller/Action in the path, or null.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 0 for the home area, 1 when the path runs under the Roaming base.
        /// </summary>
        public int Area { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// The customer of the session token, or null when the token is missing or unknown.
        /// </summary>
        public StoredCustomer Customer { get; set; }
    }
}
