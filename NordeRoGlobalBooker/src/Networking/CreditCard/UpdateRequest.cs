/*
 * Posts UpdateCreditCardRequestData to the CreditCard controller's Update action and parses the
 * reply into UpdateCreditCardResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CreditCard
{
    public class UpdateRequest : WebAPIRequest
    {
        /// <summary>
        /// Shares its class name with the booking UpdateRequest but lives in the CreditCard
        /// namespace, uses POST rather than PUT and passes no id.
        /// </summary>
        public UpdateRequest(Models.RequestType requestType,
                             UpdateCreditCardRequestData requestData) :
            base(requestType, "CreditCard", null, HttpMethod.Post, "Update")
        {
            this.RequestObject = requestData;
        }
    }


    public class UpdateResponse : WebAPIResponse
    {
        public UpdateResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<UpdateCreditCardResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
