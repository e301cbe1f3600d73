/*
 * Holds a promotion campaign's on/off flag plus its heading, body and URL text, with no logic of
 * its own.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class PromotionCampaignDetails
    {
        public bool PromotionAdsEnabled { get; set; }
        public string PromotionCampaignHeading { get; set; }
        public string PromotionCampaignBody { get; set; }
        public string PromotionCampaignURL { get; set; }
    }
}
