/*
 * Carries a promotion campaign data stamp together with the caller's location.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class GetPromotionCampaignDetailsRequestData
    {
        public string DataStamp { get; set; }
        public GEOLocation GEOLocation { get; set; }
    }
}
