/*
 * Turns the promo code list reply into AppResponse<GetPromoCodesResponseData>, giving the base
 * class the raw JSON first; Data fills Response, Header fills Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetPromoCodesResponse : WebAPIResponse
    {
        public GetPromoCodesResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetPromoCodesResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
