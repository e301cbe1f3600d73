using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The taxi company the customer books with, as the login reply gives it. Stored by Realm.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TaxiCompanyDetails : RealmObject, ICloneable
    {
        public string Name { get; set; }

        /// <summary>
        /// Returns an unmanaged copy.
        /// </summary>
        public object Clone()
        {
            return new TaxiCompanyDetails
            {
                Name = Name?.Clone() as string
            };
        }

        /// <summary>
        /// Copies the given company over this stored one in a write transaction.
        /// </summary>
        public void Update(TaxiCompanyDetails taxiCompany, Realm realm)
        {
            using (var transaction = realm.BeginWrite())
            {
                Name = taxiCompany.Name?.Clone() as string;
                transaction.Commit();
            }
        }
    }
}
