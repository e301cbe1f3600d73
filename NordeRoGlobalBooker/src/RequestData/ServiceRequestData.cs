/*
 * Holds the pickup location, an optional UTC booking time and the caller's data stamps for each
 * block of service data, on top of HomeDetails. The stamp names match DataStampedResponse
 * properties on ServiceResponseData, such as ServiceSettings, PaymentGateways and Tips.
 */
using NordeRo.GlobalBooker.Models;
using System;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ServiceRequestData : HomeDetails
    {
        /// <summary>
        /// Creates the inherited AppDetails and GroupDetails up front, so neither is null until a
        /// caller sets them.
        /// </summary>
        public ServiceRequestData()
        {
            this.AppDetails = new AppDetails();
            this.GroupDetails = new SystemGroupDetails();
        }

        public string LastRoamingSystemID { get; set; }

        public string ServiceSettingsDataStamp { get; set; }

        public string PaymentGatewaysDataStamp { get; set; }

        public string FleetSettingsDataStamp { get; set; }

        public string RoamingBoundariesDataStamp { get; set; }

        public string ServiceAreaBoundaryDataStamp { get; set; }

        public string TipsDataStamp { get; set; }

        public GEOLocation PickupLocation { get; set; }

        /// <summary>
        /// Nullable, so a missing booking time is sent as null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? BookingDateTimeUTC { get; set; }
        public string FareEstimateMeteredDisclaimerDataStamp { get; set; }
        public string FareEstimateFixedPriceDisclaimerDataStamp { get; set; }
    }
}
