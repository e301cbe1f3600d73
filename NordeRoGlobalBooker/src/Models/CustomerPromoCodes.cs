/*
 * Stores a customer's promo code list in Realm as a JSON string plus a data stamp, and decodes
 * that JSON on each read through a Realm-ignored list property. The constructor and Update both
 * change the stored JSON and stamp only when the response reports InSync as No. Update also wraps
 * the change in a write transaction on the given realm, and commits it there.
 */
using System.Collections.Generic;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class CustomerPromoCodes : RealmObject
    {
        [Realms.Ignored]
        public IList<CustomerPromocode> CustomerPromocodes
        {
            get
            {
                // Deserializes again on every access, so changes made to the returned collection
                // are never written back. Null or blank JSON gives an empty list.
                return string.IsNullOrWhiteSpace(CustomerPromocodesJson) == true ? new List<CustomerPromocode>() : JsonConvert.DeserializeObject<CustomerPromocode[]>(CustomerPromocodesJson);
            }
        }

        public string CustomerPromocodesJson { get; set; }

        public string CustomerPromocodesDataStamp { get; set; }

        public CustomerPromoCodes()
        {
        }

        public CustomerPromoCodes(DataStampedResponse<List<CustomerPromocode>> customerPromocode)
        {
            if (customerPromocode.InSync == DataStampedResponse<List<CustomerPromocode>>.InSyncCode.No)
            {
                CustomerPromocodesDataStamp = customerPromocode.DataStamp?.Clone() as string;
                CustomerPromocodesJson = JsonConvert.SerializeObject(customerPromocode?.Data);
            }
        }

        public void Update(DataStampedResponse<List<CustomerPromocode>> customerPromocode, Realm realm)
        {
            // Any InSync value other than No leaves both the stored stamp and the JSON as they
            // were.
            if (customerPromocode.InSync == DataStampedResponse<List<CustomerPromocode>>.InSyncCode.No)
            {
                using (var trans = realm.BeginWrite())
                {        
                    CustomerPromocodesDataStamp = customerPromocode.DataStamp?.Clone() as string;
                    CustomerPromocodesJson = JsonConvert.SerializeObject(customerPromocode?.Data);
                    trans.Commit();
                }
            }
        }
    }
}
