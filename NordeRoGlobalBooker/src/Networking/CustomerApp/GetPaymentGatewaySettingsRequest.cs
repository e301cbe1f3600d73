/*
 * Posts GetPaymentGatewaySettingsRequestData to the CustomerApp controller's
 * GetPaymentGatewaySettings action and parses the reply into GetPaymentGatewaySettingsResponseData
 * plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class GetPaymentGatewaySettingsRequest : WebAPIRequest
    {
        public GetPaymentGatewaySettingsRequest(Models.RequestType requestType,
                                          GetPaymentGatewaySettingsRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "GetPaymentGatewaySettings")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetPaymentGatewaySettingsResponse : WebAPIResponse
    {
        public GetPaymentGatewaySettingsResponse(string responseJson) :
            base(responseJson)
        {
            // Data becomes Response and Header becomes Header; malformed JSON throws out of the
            // constructor instead of yielding an empty response.
            var response = JsonConvert.DeserializeObject<AppResponse<GetPaymentGatewaySettingsResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
