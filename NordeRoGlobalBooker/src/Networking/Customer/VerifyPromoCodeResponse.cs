/*
 * Reads the promo code check reply: the base class receives the raw JSON, which is then parsed as
 * AppResponse<VerifyPromoCodeResponseData> to fill Response and Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class VerifyPromoCodeResponse : WebAPIResponse
    {
        public VerifyPromoCodeResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<VerifyPromoCodeResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
