using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Interfaces;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API
{
    /// <summary>
    /// Sends one kind of query to its web API and reads the JSON reply into its response type.
    /// </summary>
    public class HttpEngine<TRequest, TResponse>
        where TRequest : BaseRequest
        where TResponse : IResponse
    {
        public static readonly HttpEngine<TRequest, TResponse> instance = new HttpEngine<TRequest, TResponse>();

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>
        /// A list entry that cannot be read, such as an address component type the enums do not
        /// name, is skipped rather than failing the reply.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Error = (sender, args) => args.ErrorContext.Handled = args.CurrentObject is IList
        };

        /// <summary>
        /// Throws when the server cannot be reached or answers with an HTTP error.
        /// </summary>
        public async Task<TResponse> QueryAsync(TRequest request)
        {
            var uri = request.GetUri();
            var json = await Client.GetStringAsync(uri);
            var response = JsonConvert.DeserializeObject<TResponse>(json, Settings);
            response.RawJson = json;
            response.RawQueryString = uri.Query;
            return response;
        }
    }
}
