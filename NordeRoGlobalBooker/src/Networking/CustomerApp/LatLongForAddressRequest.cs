/*
 * Posts LatLongForAddressRequestData to the CustomerApp controller's LatLongForAddress action and
 * parses the reply into LatLongForAddressResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class LatLongForAddressRequest : WebAPIRequest
    {
        public LatLongForAddressRequest(Models.RequestType requestType,
                                        LatLongForAddressRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "LatLongForAddress")
        {
            this.RequestObject = requestData;
        }
    }


    public class LatLongForAddressResponse : WebAPIResponse
    {
        public LatLongForAddressResponse(string responseJson) :
            base(responseJson)
        {
            // Data becomes Response and Header becomes Header; if the JSON is malformed,
            // DeserializeObject throws and the constructor fails.
            var response = JsonConvert.DeserializeObject<AppResponse<LatLongForAddressResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
