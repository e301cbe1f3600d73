/*
 * Posts HostRequestData to the CustomerApp controller's HostRequest action and parses the JSON
 * reply into HostResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class HostRequest : WebAPIRequest
    {
        public HostRequest(Models.RequestType requestType,
                                    HostRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "HostRequest")
        {
            this.RequestObject = requestData;
        }
    }


    public class HostResponse : WebAPIResponse
    {
        public HostResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<HostResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
