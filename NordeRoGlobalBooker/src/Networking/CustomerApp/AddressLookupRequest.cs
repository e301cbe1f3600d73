/*
 * Posts AddressLookupRequestData to the CustomerApp controller's AddressLookup action and parses
 * the JSON reply into AddressLookupResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class AddressLookupRequest : WebAPIRequest
    {
        public AddressLookupRequest(Models.RequestType requestType,
                                    AddressLookupRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "AddressLookup")
        {
            this.RequestObject = requestData;
        }
    }


    public class AddressLookupResponse : WebAPIResponse
    {
        public AddressLookupResponse(string responseJson) :
            base(responseJson)
        {
            // The envelope's Data becomes Response and its Header becomes Header; malformed JSON
            // throws from DeserializeObject out of the constructor.
            var response = JsonConvert.DeserializeObject<AppResponse<AddressLookupResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
