/*
 * Reads the customer defaults reply as AppResponse<GetCustomerDefaultsResponseData>, after passing
 * the raw JSON to the base class; Data becomes Response and Header becomes Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetDefaultsResponse : WebAPIResponse
    {
        public GetDefaultsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetCustomerDefaultsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
