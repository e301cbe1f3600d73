/*
 * Reads the promotion campaign reply: the raw JSON reaches the base constructor, then is parsed as
 * AppResponse<GetPromotionCampaignDetailsResponseData>, whose Data and Header set Response and
 * Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class GetPromotionCampaignDetailsResponse : WebAPIResponse
    {
        public GetPromotionCampaignDetailsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetPromotionCampaignDetailsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
