using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace BookingServer
{
    /// <summary>
    /// Dispatches booking API requests to the route handlers by the last segments of the path
    /// (Controller/Action[/id]) and wraps what they return in the reply envelope.
    /// </summary>
    public class BookingApi
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private readonly Dictionary<string, (bool Open, Func<ApiCall, object> Handle)> _routes =
            new Dictionary<string, (bool Open, Func<ApiCall, object> Handle)>(StringComparer.OrdinalIgnoreCase);
        private readonly ServerStore _store;

        public BookingApi(ServerStore store)
        {
            _store = store;
        }

        /// <summary>
        /// Adds a route. Routes that are not open need the session token of a customer.
        /// </summary>
        public void Add(string route, Func<ApiCall, object> handle, bool open = false)
        {
            _routes[route] = (open, handle);
        }

        /// <summary>
        /// A DataStampedResponse: the data with a new stamp (InSync No) when the sent stamp differs
        /// from the data's, else InSync Yes without data. The stamp is a hash of the data.
        /// </summary>
        public static JsonNode Stamped(object data, JsonNode sentStamp)
        {
            var node = JsonSerializer.SerializeToNode(data, Options);
            var stamp = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(node.ToJsonString())))[..12];
            return stamp == (string)sentStamp
                ? new JsonObject { ["InSync"] = 1, ["DataStamp"] = stamp }
                : new JsonObject { ["Data"] = node, ["InSync"] = 2, ["DataStamp"] = stamp };
        }

        public async Task HandleAsync(HttpContext context)
        {
            var path = context.Request.Path.Value ?? "";
            var segments = path.Trim('/').Split('/');
            var length = 2;
            if (!_routes.TryGetValue(Key(segments, 2), out var route))
            {
                length = 3;
                if (!_routes.TryGetValue(Key(segments, 3), out route))
                {
                    Console.WriteLine($"{context.Request.Method} {path} -> 404");
                    context.Response.StatusCode = 404;
                    return;
                }
            }

            var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
            var request = string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body, new JsonNodeOptions { PropertyNameCaseInsensitive = true });
            var token = (string)request?["Header"]?["LoginSessionToken"];
            string text, outcome;
            byte[] image = null;
            lock (_store)
            {
                var call = new ApiCall
                {
                    Data = request?["Data"],
                    Id = length == 3 ? segments[^1] : null,
                    Area = segments.Take(segments.Length - length).Contains("Roaming", StringComparer.OrdinalIgnoreCase) ? 1 : 0,
                    Token = token,
                    Customer = token == null ? null : _store.Sessions.GetValueOrDefault(token)
                };
                object reply;
                try
                {
                    if (!route.Open && call.Customer == null)
                    {
                        throw new ApiError("Your session has ended. Please log in again.", 2);
                    }
                    var data = route.Handle(call);
                    image = data as byte[];
                    reply = new { Header = new { Success = true, ErrorCode = 0, Messages = new string[0] }, Data = data };
                    outcome = "ok";
                }
                catch (ApiError error)
                {
                    reply = new { Header = new { Success = false, ErrorText = error.Message, ErrorCode = error.Code, Messages = new[] { error.Message } } };
                    outcome = $"error {error.Code}: {error.Message}";
                }
                text = image == null ? JsonSerializer.Serialize(reply, Options) : null;
            }

            Console.WriteLine($"{context.Request.Method} {path} -> {outcome}");
            if (image != null)
            {
                context.Response.ContentType = "image/png";
                await context.Response.Body.WriteAsync(image);
                return;
            }
            // "~/" in the data stands for this server's own address, as the request reached it.
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(text.Replace("\"~/", $"\"{context.Request.Scheme}://{context.Request.Host}/"));
        }

        private static string Key(string[] segments, int length) =>
            segments.Length < length ? "" : segments[^length] + "/" + segments[^(length - 1)];
    }
}
