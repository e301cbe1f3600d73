using NordeRo.GlobalBooker.Models;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetDefaultsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/GetDefaults with no data.
        /// </summary>
        public GetDefaultsRequest(RequestType requestType) : base(requestType, "Customer", null, HttpMethod.Post, "GetDefaults")
        {
        }
    }
}
