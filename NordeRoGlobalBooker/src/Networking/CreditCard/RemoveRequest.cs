/*
 * Posts RemoveCreditCardRequestData to the CreditCard controller's Remove action and parses the
 * JSON reply into RemoveCreditCardResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CreditCard
{
    public class RemoveRequest : WebAPIRequest
    {
        public RemoveRequest(Models.RequestType requestType,
                             RemoveCreditCardRequestData requestData) :
            base(requestType, "CreditCard", null, HttpMethod.Post, "Remove")
        {
            this.RequestObject = requestData;
        }
    }


    public class RemoveResponse : WebAPIResponse
    {
        public RemoveResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<RemoveCreditCardResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
