/*
 * Posts AddRegisteredCreditCardRequestData to the CreditCard controller's Add action and parses
 * the JSON reply into AddRegisteredCreditCardResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CreditCard
{
    public class AddRequest : WebAPIRequest
    {
        public AddRequest(Models.RequestType requestType,
                          AddRegisteredCreditCardRequestData requestData) :
            base(requestType, "CreditCard", null, HttpMethod.Post, "Add")
        {
            this.RequestObject = requestData;
        }
    }


    public class AddResponse : WebAPIResponse
    {
        public AddResponse(string responseJson) :
            base(responseJson)
        {
            // Data becomes Response and Header becomes Header; if the JSON is malformed,
            // DeserializeObject throws and the constructor fails.
            var response = JsonConvert.DeserializeObject<AppResponse<AddRegisteredCreditCardResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
