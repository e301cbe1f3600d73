/*
 * Holds the system group and the data stamps the caller already has for each piece of
 * configuration. Each stamp's name matches a DataStampedResponse property on
 * ConfigurationResponseData, such as Disclaimer and TermsAndConditions.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ConfigurationRequestData
    {
        /// <summary>
        /// Starts GroupDetails as a new instance, so it is not null before a caller fills it.
        /// </summary>
        public ConfigurationRequestData()
        {
            this.GroupDetails = new SystemGroupDetails();
        }

        public SystemGroupDetails GroupDetails { get; set; }

        public string DisclaimerDataStamp { get; set; }

        public string TermsAndConditionsDataStamp { get; set; }

        public string BookingFeaturesDataStamp { get; set; }

        public string DriverRatingFeedbackOptionsDataStamp { get; set; }

        public string DriverRatingPromotionOptionsDataStamp { get; set; }

        public string RidePayDisplayTextDataStamp { get; set; }
    }
}
