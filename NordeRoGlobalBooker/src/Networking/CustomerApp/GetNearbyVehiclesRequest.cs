/*
 * Posts GetNearbyVehiclesRequestData to the CustomerApp controller's GetNearbyVehicles action and
 * parses the reply into GetNearbyVehiclesResponseData plus header, writing any parse failure to
 * the console.
 */
using System;

using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using NordeRo.GlobalBooker.ResponseData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.CustomerApp
{
    public class GetNearbyVehiclesRequest : WebAPIRequest
    {
        public GetNearbyVehiclesRequest(Models.RequestType requestType,
                                        GetNearbyVehiclesRequestData requestData) :
            base(requestType, "CustomerApp", null, HttpMethod.Post, "GetNearbyVehicles")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetNearbyVehiclesResponse : WebAPIResponse
    {
        public GetNearbyVehiclesResponse(string responseJson) :
            base(responseJson)
        {
            // Any exception from deserializing or reading the envelope is printed to the console,
            // then the bare throw rethrows it with its original stack trace, so callers still see
            // the failure.
            try
            {
                var response = JsonConvert.DeserializeObject<AppResponse<GetNearbyVehiclesResponseData>>(responseJson);
                this.Response = response.Data;
                this.Header = response.Header;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                throw;
            }
        }
    }
}
