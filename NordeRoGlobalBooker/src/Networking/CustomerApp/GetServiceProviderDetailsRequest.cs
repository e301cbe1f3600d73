/*
 * Posts GetServiceProviderDetailsRequestData to the CustomerApp controller's
 * GetServiceProviderDetails action and parses the reply into GetServiceProviderDetailsResponseData
 * plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class GetServiceProviderDetailsRequest : WebAPIRequest
    {
        public GetServiceProviderDetailsRequest(Models.RequestType requestType,
                                                GetServiceProviderDetailsRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "GetServiceProviderDetails")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetServiceProviderDetailsResponse : WebAPIResponse
    {
        public GetServiceProviderDetailsResponse(string responseJson) :
            base(responseJson)
        {
            // The reply is read through the AppResponse envelope; a JSON null Data leaves Response
            // null, and malformed JSON throws from DeserializeObject.
            var response = JsonConvert.DeserializeObject<AppResponse<GetServiceProviderDetailsResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
