using Realms;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// How the customer last signed in on this device, stored by Realm so the next start can sign
    /// in again by itself.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LocalSettings : RealmObject
    {
        /// <summary>
        /// The customer signed in through Facebook rather than with a password.
        /// </summary>
        public bool OpenAuthLogin { get; set; }

        public string Password { get; set; }

        public bool EnableAutoLogin { get; set; }
    }
}
