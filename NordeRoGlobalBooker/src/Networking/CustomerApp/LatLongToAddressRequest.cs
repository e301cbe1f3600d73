/*
 * Posts LatLongToAddressRequestData to the CustomerApp controller's LatLongToAddress action and
 * parses the reply into LatLongToAddressResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class LatLongToAddressRequest : WebAPIRequest
    {
        public LatLongToAddressRequest(Models.RequestType requestType,
                                       LatLongToAddressRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "LatLongToAddress")
        {
            this.RequestObject = requestData;
        }
    }


    public class LatLongToAddressResponse : WebAPIResponse
    {
        public LatLongToAddressResponse(string responseJson) :
            base(responseJson)
        {
            // The AppResponse envelope is split into Response and Header; a JSON null Data leaves
            // Response null.
            var response = JsonConvert.DeserializeObject<AppResponse<LatLongToAddressResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
