/*
 * Returns promotion campaign details wrapped in a DataStampedResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetPromotionCampaignDetailsResponseData
    {
        public DataStampedResponse<PromotionCampaignDetails> PromotionCampaign { get; set; }
    }
}
