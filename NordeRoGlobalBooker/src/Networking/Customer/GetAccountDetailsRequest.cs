/*
 * Describes one Customer service call for WebAPIRequest, passing the caller's RequestType and
 * fixed route parts to the base constructor.
 */
using NordeRo.GlobalBooker.Models;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    /// <summary>
    /// Sets no RequestObject, unlike the Customer requests that take request data.
    /// </summary>
    public class GetAccountDetailsRequest : WebAPIRequest
    {
        /// <summary>
        /// Posts to Customer/GetAccountDetails with no data.
        /// </summary>
        public GetAccountDetailsRequest(RequestType requestType) : base(requestType, "Customer", null, HttpMethod.Post, "GetAccountDetails")
        {
        }
    }
}
