/*
 * Posts ServiceRequestData to the CustomerApp controller's ServiceRequest action and parses the
 * JSON reply into ServiceResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class ServiceRequest : WebAPIRequest
    {
        public ServiceRequest(Models.RequestType requestType,
                                    ServiceRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "ServiceRequest")
        {
            this.RequestObject = requestData;
        }
    }


    public class ServiceResponse : WebAPIResponse
    {
        public ServiceResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<ServiceResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
