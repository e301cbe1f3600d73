/*
 * Stores the current promo code list in Realm as a JSON string together with its data stamp. Both
 * values are refreshed only when a stamped response reports it is not in sync. The constructor
 * fills a new object, while Update writes to an existing one inside its own Realm write
 * transaction.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    public class ActiveBookingPromoCodes : RealmObject
    {
        [Preserve]
        public ActiveBookingPromoCodes()
        {
        }

        public ActiveBookingPromoCodes(DataStampedResponse<List<CurrentPromoCode>> currentPromotions)
        {
            // When InSync is anything other than No, both properties keep their defaults of null.
            if (currentPromotions.InSync == DataStampedResponse<List<CurrentPromoCode>>.InSyncCode.No)
            {
                CurrentPromotionsDataStamp = currentPromotions.DataStamp?.Clone() as string;
                CurrentPromotionsJson = JsonConvert.SerializeObject(currentPromotions?.Data);
            }
        }

        public void Update(DataStampedResponse<List<CurrentPromoCode>> currentPromotions, Realm realm)
        {
            // An in-sync response leaves the stored JSON and stamp untouched and opens no
            // transaction.
            if (currentPromotions.InSync == DataStampedResponse<List<CurrentPromoCode>>.InSyncCode.No)
            {
                using (var t = realm.BeginWrite())
                {
                    CurrentPromotionsDataStamp = currentPromotions.DataStamp?.Clone() as string;
                    CurrentPromotionsJson = JsonConvert.SerializeObject(currentPromotions?.Data);
                    t.Commit();
                }

            }
        }

        /// <summary>
        /// Each read deserializes a fresh array, so edits to the returned list are never persisted;
        /// null or whitespace JSON yields an empty list.
        /// </summary>
        [Ignored]
        public IList<CurrentPromoCode> CurrentPromotions
        { get => string.IsNullOrWhiteSpace(CurrentPromotionsJson) ? (IList<CurrentPromoCode>)new List<CurrentPromoCode>() : JsonConvert.DeserializeObject<CurrentPromoCode[]>(CurrentPromotionsJson); }

        [Preserve]
        public string CurrentPromotionsJson { get; set; }

        [Preserve]
        public string CurrentPromotionsDataStamp { get; set; }
    }
}
