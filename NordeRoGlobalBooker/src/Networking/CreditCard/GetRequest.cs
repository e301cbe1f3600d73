/*
 * Fetches the stored credit cards by POST to the CreditCard controller's Get action and parses the
 * reply into GetCreditCardsResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CreditCard
{
    public class GetRequest : WebAPIRequest
    {
        /// <summary>
        /// Only the request type is taken: no id and no RequestObject are supplied.
        /// </summary>
        public GetRequest(Models.RequestType requestType) :
            base(requestType, "CreditCard", null, HttpMethod.Post, "Get")
        {
        }
    }


    public class GetResponse : WebAPIResponse
    {
        public GetResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetCreditCardsResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
