using NordeRo.GlobalBooker.ResponseData;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The customer's payback credit status with the stamp it came under, stored by Realm.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class PaybackCredit : RealmObject
    {
        [Preserve]
        public PaybackCredit()
        {
        }

        /// <summary>
        /// Only a reply marked out of sync carries a status; otherwise both stay null.
        /// </summary>
        public PaybackCredit(DataStampedResponse<string> paybackCreditStatus)
        {
            if (paybackCreditStatus.InSync == DataStampedResponse<string>.InSyncCode.No)
            {
                Status = paybackCreditStatus.Data;
                DataStamp = paybackCreditStatus.DataStamp;
            }
        }

        public string Status { get; set; }

        public string DataStamp { get; set; }

        /// <summary>
        /// Writes the new status in a transaction when the reply is out of sync.
        /// </summary>
        public void Update(DataStampedResponse<string> paybackCreditStatus, Realm realm)
        {
            if (paybackCreditStatus.InSync == DataStampedResponse<string>.InSyncCode.No)
            {
                using (var transaction = realm.BeginWrite())
                {
                    Status = paybackCreditStatus.Data;
                    DataStamp = paybackCreditStatus.DataStamp;
                    transaction.Commit();
                }
            }
        }
    }
}
