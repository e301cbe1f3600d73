/*
 * Posts ServiceEstimateRequestData to the Booking controller's GetServiceEstimate action and
 * parses the JSON reply into ServiceEstimateResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetServiceEstimateRequest : WebAPIRequest
    {
        public GetServiceEstimateRequest(Models.RequestType requestType,
                                         ServiceEstimateRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "GetServiceEstimate")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetServiceEstimateResponse : WebAPIResponse
    {
        public GetServiceEstimateResponse(string responseJson) :
            base(responseJson)
        {
            // Data and Header are copied out of the AppResponse envelope; malformed JSON throws
            // from DeserializeObject, so no half-built response is returned.
            var response = JsonConvert.DeserializeObject<AppResponse<ServiceEstimateResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
