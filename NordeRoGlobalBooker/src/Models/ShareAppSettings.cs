using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// What the booking service offers for sharing the app, stored by Realm: the texts of the
    /// share screen, the customer's code to pass on, and the subject, message and link sent.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ShareAppSettings : RealmObject
    {
        public string Heading { get; set; }

        public string Details { get; set; }

        public string PromoCode { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }

        public string URL { get; set; }
    }
}
