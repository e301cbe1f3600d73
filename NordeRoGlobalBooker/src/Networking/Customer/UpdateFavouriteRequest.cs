/*
 * Posts UpdateFavouriteRequestData to the Customer controller's UpdateFavourite action and parses
 * the JSON reply into UpdateFavouriteResponseData plus its header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class UpdateFavouriteRequest : WebAPIRequest
    {
        public UpdateFavouriteRequest(Models.RequestType requestType,
                                      UpdateFavouriteRequestData requestData) :
            base(requestType, "Customer", null, HttpMethod.Post, "UpdateFavourite")
        {
            this.RequestObject = requestData;
        }
    }


    public class UpdateFavouriteResponse : WebAPIResponse
    {
        public UpdateFavouriteResponse(string responseJson) :
            base(responseJson)
        {
            // The AppResponse envelope is split into Response and Header; malformed JSON throws
            // from DeserializeObject, so no response object is created.
            var response = JsonConvert.DeserializeObject<AppResponse<UpdateFavouriteResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
