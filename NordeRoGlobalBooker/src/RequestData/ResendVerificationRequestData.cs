/*
 * Holds the email, verification type and device for resending a verification, on top of
 * HomeDetails.
 */
using NordeRo.GlobalBooker.Models;
using System;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ResendVerificationRequestData : HomeDetails
    {
        /// <summary>
        /// Gives the inherited AppDetails and GroupDetails new instances, so they are never null
        /// unless a caller clears them.
        /// </summary>
        public ResendVerificationRequestData()
        {
            this.AppDetails = new AppDetails();
            this.GroupDetails = new SystemGroupDetails();
        }

        public string Email
        {
            get; set;
        }
        public VerificationType Type
        {
            get; set;
        }

        public DeviceIdentifier Device
        {
            get; set;
        }
    }

}
