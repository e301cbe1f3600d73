/*
 * Posts VerifyMobileRequestData to the Customer controller's VerifyMobile action and parses the
 * JSON reply into VerifyMobileResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class VerifyMobileRequest : WebAPIRequest
    {
        public VerifyMobileRequest(Models.RequestType requestType,
                                   VerifyMobileRequestData requestData) :
            base(requestType, "Customer", null, HttpMethod.Post, "VerifyMobile")
        {
            this.RequestObject = requestData;
        }
    }


    public class VerifyMobileResponse : WebAPIResponse
    {
        public VerifyMobileResponse(string responseJson) :
            base(responseJson)
        {
            // Data and Header come from the same AppResponse envelope; a JSON null Data leaves
            // Response null.
            var response = JsonConvert.DeserializeObject<AppResponse<VerifyMobileResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
