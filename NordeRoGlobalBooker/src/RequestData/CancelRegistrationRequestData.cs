/*
 * Holds the email and user ID for cancelling a registration, on top of the HomeDetails base.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class CancelRegistrationRequestData : HomeDetails
    {
        /// <summary>
        /// Fills the inherited AppDetails and GroupDetails with new instances, so neither is null
        /// before a caller sets them.
        /// </summary>
        public CancelRegistrationRequestData()
        {
            this.AppDetails = new AppDetails();
            this.GroupDetails = new SystemGroupDetails();
        }

        public string Email { get; set; }

        public string UserID { get; set; }

    }
}
