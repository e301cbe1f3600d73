using Newtonsoft.Json;
using NordeRo.GlobalBooker.ResponseData;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The promotion shown at home and when roaming, each kept as JSON with the stamp it came
    /// under. Stored by Realm.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class PromotionCampaign : RealmObject
    {
        [Preserve]
        public PromotionCampaign()
        {
        }

        public PromotionCampaign(DataStampedResponse<PromotionCampaignDetails> promotionCampaignDetails, bool isHome)
        {
            SetDetails(promotionCampaignDetails, isHome);
        }

        public string HomeDetailsJson { get; set; }

        public string HomeDataStamp { get; set; }

        public string RoamingDetailsJson { get; set; }

        public string RoamingDataStamp { get; set; }

        /// <summary>
        /// Read from the JSON on each get; null when none has been received.
        /// </summary>
        [Ignored]
        public PromotionCampaignDetails HomeDetails => string.IsNullOrWhiteSpace(HomeDetailsJson) ? null : JsonConvert.DeserializeObject<PromotionCampaignDetails>(HomeDetailsJson);

        [Ignored]
        public PromotionCampaignDetails RoamingDetails => string.IsNullOrWhiteSpace(RoamingDetailsJson) ? null : JsonConvert.DeserializeObject<PromotionCampaignDetails>(RoamingDetailsJson);

        /// <summary>
        /// Writes the home or roaming details in a transaction when the reply is out of sync.
        /// </summary>
        public void Update(DataStampedResponse<PromotionCampaignDetails> promotionCampaignDetails, Realm realm, bool isHome)
        {
            using (var transaction = realm.BeginWrite())
            {
                SetDetails(promotionCampaignDetails, isHome);
                transaction.Commit();
            }
        }

        private void SetDetails(DataStampedResponse<PromotionCampaignDetails> promotionCampaignDetails, bool isHome)
        {
            if (promotionCampaignDetails.InSync != DataStampedResponse<PromotionCampaignDetails>.InSyncCode.No)
            {
                return;
            }
            if (isHome)
            {
                HomeDetailsJson = JsonConvert.SerializeObject(promotionCampaignDetails.Data);
                HomeDataStamp = promotionCampaignDetails.DataStamp;
            }
            else
            {
                RoamingDetailsJson = JsonConvert.SerializeObject(promotionCampaignDetails.Data);
                RoamingDataStamp = promotionCampaignDetails.DataStamp;
            }
        }
    }
}
