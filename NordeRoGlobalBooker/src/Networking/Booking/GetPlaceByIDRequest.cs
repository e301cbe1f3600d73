/*
 * Posts GetPlaceByIDRequestData to the Booking controller's GetPlaceByID action and parses the
 * reply into GetPlaceByIDResponseData plus header.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetPlaceByIDRequest : WebAPIRequest
    {
        /// <summary>
        /// Unlike its neighbours this constructor takes no request type and fixes it to
        /// RequestType.HostHome, so callers cannot choose another.
        /// </summary>
        public GetPlaceByIDRequest(GetPlaceByIDRequestData requestData) :
            base(Models.RequestType.HostHome, "Booking", null, HttpMethod.Post, "GetPlaceByID")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetPlaceByIDResponse : WebAPIResponse
    {
        public GetPlaceByIDResponse(string responseJson) :
            base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetPlaceByIDResponseData>>(responseJson);
            this.Response = response.Data;
            this.Header = response.Header;
        }
    }
}
