/*
 * A car type persisted with Realm. Its string Id is the primary key, so one stored object exists
 * per Id. Every other field is a plain string, including the rates, remarks and an image URI.
 */
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    public class CarType : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Description { get; set; }

        public string ShortDescription { get; set; }

        public string ServiceNumber { get; set; }

        public string Rates { get; set; }

        public string Remarks { get; set; }

        public string ImageUri { get; set; }
    }
}
