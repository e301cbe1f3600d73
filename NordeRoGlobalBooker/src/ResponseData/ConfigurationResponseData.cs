/*
 * Holds app-wide configuration settings: feature flags, zoom levels, links, provider choices,
 * labels and keys. Disclaimer, TermsAndConditions, BookingFeatures, the two DriverRating lists and
 * RidePayDisplayText come as DataStampedResponse values, each paired with a stamp of the same name
 * on ConfigurationRequestData. Three properties are mapped to JSON names that differ from their C#
 * names through JsonProperty. Renaming these in C# keeps the wire format, while editing an
 * attribute name changes it.
 */
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class ConfigurationResponseData
    {
        public bool FacebookLoginEnabled { get; set; }
        public DataStampedResponse<string> Disclaimer { get; set; }
        public DataStampedResponse<string> TermsAndConditions { get; set; }
        public int DefaultHomeScreenZoomLevel { get; set; }
        public int DefaultBookingAcceptZoomLevel { get; set; }
        public bool PromocodeEnabled { get; set; }
        public string TermsAndConditionsUrl { get; set; }
        public string PrivacyPolicyUrl { get; set; }
        public bool ShowConfirmBookingMessage { get; set; }
        /// <summary>
        /// Read and written in JSON as "BookingFeaturesDS", which is also the name other systems
        /// must use.
        /// </summary>
        [JsonProperty("BookingFeaturesDS")]
        public DataStampedResponse<List<BookingFeature>> BookingFeatures { get; set; }
        public bool ForceRateLastCompletedBooking { get; set; }
        public string TipLabel { get; set; }
        /// <summary>
        /// Mapped to JSON "iHailRequiredAccuracy"; the C# name alone does not match the payload.
        /// </summary>
        [JsonProperty("iHailRequiredAccuracy")]
        public double RequiredAccuracy { get; set; }
        public DataStampedResponse<List<NameIdentifierPair>> DriverRatingFeedbackOptions { get; set; }
        public DataStampedResponse<List<NameIdentifierPair>> DriverRatingPromotionOptions { get; set; }
        public string CarLabel { get; set; }
        public MapProvider DefaultMapProvider { get; set; }
        public PlacesProvider DefaultHomePlacesProvider { get; set; }
        public PlacesProvider DefaultRoamingPlacesProvider { get; set; }
        public bool RoamingEnabled { get; set; }
        public DataStampedResponse<string> RidePayDisplayText { get; set; }
        public bool RidePayEnabled { get; set; }
        public bool DisplayDriverPhoto { get; set; }
        public string GoogleClientID { get; set; }
        public string GooglePrivateKey { get; set; }
        public bool MapRoutingEnabled { get; set; }
        public string WidePickupMessage { get; set; }
        public int NearestCarEstimatedKmDistanceMultiplier { get; set; }
        public string ServiceFeeLink { get; set; }
        public string UrlShortenerAPIKey { get; set; }
        /// <summary>
        /// Mapped to JSON "FieldName_Tip", since the underscore name is kept out of the C#
        /// identifier.
        /// </summary>
        [JsonProperty("FieldName_Tip")]
        public string FieldNameTip { get; set; }
        public string GoogleBrowserAPIKey { get; set; }
        public bool IsSMSVerificationEnabled { get; set; }
        public bool RidePayPromocodeEnabled { get; set; }
        public bool FixedPriceEnabled { get; set; }
        public bool PromptUserToChangeToFixedPrice { get; set; }
        public bool SplitPayEnabled { get; set; }
        public bool TrackMyTaxiEnabled { get; set; }
        public bool DataFieldsEnabled { get; set; }

    }
}
