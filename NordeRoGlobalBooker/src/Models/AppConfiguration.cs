/*
 * Keeps one app-wide configuration record, built from a server ConfigurationResponseData and
 * stored as a Realm object so it can be read back later. Every persisted property has a private
 * backing field and switches on IsManaged: a managed instance reads and writes its stored row,
 * while an unmanaged one uses the field and raises PropertyChanged itself. Lists and provider
 * choices are stored as JSON text or enum names, and unpersisted [Ignored] properties decode them
 * on each read. The constructor fills a new unmanaged instance. UpdateDetails rewrites an existing
 * instance inside one write transaction and replaces a data-stamped section only when the server
 * marks it out of sync. RealmHelper copies the field values into the stored row when an unmanaged
 * instance is added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NordeRo.GlobalBooker.ResponseData;
using Realms;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// [Preserve(AllMembers = true)] keeps the linker from stripping members that are reached only
    /// by name. [Woven] ties the class to its nested RealmHelper. The class defines no primary key,
    /// so nothing in it limits how many AppConfiguration rows a realm can hold; callers decide
    /// whether to keep one.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(AppConfiguration.RealmHelper))]
    public class AppConfiguration : RealmObject, IReflectableType
    {
        #region Realm Properties

        /// <summary>
        /// These backing fields hold values only while the object is unmanaged. Once it is managed,
        /// getters and setters go to the realm, and these fields keep whatever they held before.
        /// RealmHelper.CopyToRealm reads them directly when the object is added.
        /// </summary>
        private bool facebookLoginEnabled;
        /// <summary>
        /// Each *DataStamp string is paired with a data field (here disclaimer). The two change
        /// together, and UpdateDetails replaces both only when the server reports the section out
        /// of sync, so the stamp records which version of the data is held.
        /// </summary>
        private string disclaimerDataStamp;
        private string disclaimer;
        private string termsAndConditionsDataStamp;
        private string termsAndConditions;
        private int defaultHomeScreenZoomLevel;
        private int defaultBookingAcceptZoomLevel;
        private bool promocodeEnabled;
        private string termsAndConditionsURL;
        private string privacyPolicyURL;
        private bool showConfirmBookingMessage;
        private string bookingFeaturesDataStamp;
        /// <summary>
        /// The booking feature list is persisted as JSON text because the stored properties here
        /// are plain scalars and strings; BookingFeatures decodes it on demand.
        /// </summary>
        private string bookingFeaturesJson;
        private bool forceRateLastCompletedBooking;
        private string tipLabel;
        /// <summary>
        /// A double whose default is 0.0; CopyToRealm with skipDefaults treats 0.0 as unset.
        /// </summary>
        private double requiredAccuracy;
        private string driverRatingFeedbackOptionsDataStamp;
        private string driverRatingFeedbackOptionsJson;
        private string driverRatingPromotionOptionsDataStamp;
        private string driverRatingPromotionOptionsJson;
        private string carLabel;
        /// <summary>
        /// The three provider fields hold enum member names produced by Enum.GetName, not numeric
        /// values; the public enum properties parse them back.
        /// </summary>
        private string defaultMapProviderString;
        private string defaultHomePlacesProviderString;
        private string defaultRoamingPlacesProviderString;
        private bool roamingEnabled;
        private string ridePayDisplayTextDataStamp;
        private string ridePayDisplayText;
        private bool ridePayEnabled;
        private bool displayDriverPhoto;
        private string googleClientID;
        private string googlePrivateKey;
        private bool mapRoutingEnabled;
        private string widePickupMessage;
        /// <summary>
        /// The default 0 counts as unset when CopyToRealm runs with skipDefaults.
        /// </summary>
        private int nearestCarEstimatedKmDistanceMultiplier;
        private string serviceFeeLink;
        private string urlShortenerAPIKey;
        private string fieldNameTip;
        private string googleBrowserAPIKey;
        private bool isSMSVerificationEnabled;
        private bool ridePayPromocodeEnabled;
        private bool fixedPriceEnabled;
        private bool promptUserToChangeToFixedPrice;
        private bool splitPayEnabled;
        private bool trackMyTaxiEnabled;
        private bool dataFieldsEnabled;

        /// <summary>
        /// The stored property name is nameof(FacebookLoginEnabled), so renaming a property also
        /// renames the value it looks up in an existing realm. Every persisted property below uses
        /// the same name-keyed scheme.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean FacebookLoginEnabled
        {
            get
            {
                // For a managed instance the value is read from the realm each time, so a change
                // committed elsewhere on the same realm shows here and the backing field is
                // bypassed.
                return IsManaged
                    ? this.GetBooleanValue(nameof(FacebookLoginEnabled))
                    : this.facebookLoginEnabled;
            }
            //If object is in realm, RealmObject PropertyChanged handles broadcast
            set
            {
                // A managed write goes straight to the realm, so it must run inside an open write
                // transaction such as the one UpdateDetails opens. It returns early so the
                // unmanaged branch below is skipped.
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(FacebookLoginEnabled), value);
                    return;
                }

                // Unmanaged path: store in the field and raise the notification by hand, since
                // there is no realm to broadcast the change.
                this.facebookLoginEnabled = value;
                this.RaisePropertyChanged(nameof(FacebookLoginEnabled));
            }
        }

        /// <summary>
        /// Version stamp for Disclaimer. The constructor and UpdateDetails set both values from the
        /// same response section.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string DisclaimerDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DisclaimerDataStamp))
                    : this.disclaimerDataStamp;
            }

            //If object is in realm, RealmObject PropertyChanged handles broadcast
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DisclaimerDataStamp), value);
                    return;
                }

                this.disclaimerDataStamp = value;
                this.RaisePropertyChanged(nameof(DisclaimerDataStamp));
            }
        }
        /// <summary>
        /// Disclaimer body text. It is null when the response had no Disclaimer section or that
        /// section carried no Data.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string Disclaimer
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(Disclaimer))
                    : this.disclaimer;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(Disclaimer), value);
                    return;
                }

                this.disclaimer = value;
                this.RaisePropertyChanged(nameof(Disclaimer));
            }
        }
        /// <summary>
        /// Version stamp paired with TermsAndConditions, refreshed in UpdateDetails only when
        /// InSync is No.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string TermsAndConditionsDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(TermsAndConditionsDataStamp))
                    : this.termsAndConditionsDataStamp;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(TermsAndConditionsDataStamp), value);
                    return;
                }

                this.termsAndConditionsDataStamp = value;
                this.RaisePropertyChanged(nameof(TermsAndConditionsDataStamp));
            }
        }
        /// <summary>
        /// Terms text, written in the same block as its stamp so the two never come from different
        /// responses.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string TermsAndConditions
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(TermsAndConditions))
                    : this.termsAndConditions;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(TermsAndConditions), value);
                    return;
                }

                this.termsAndConditions = value;
                this.RaisePropertyChanged(nameof(TermsAndConditions));
            }
        }
        /// <summary>
        /// The zoom level is stored as a realm integer. The managed getter returns a
        /// RealmInteger&lt;Int32&gt; wrapper, and the explicit cast unwraps it to a plain Int32.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Int32 DefaultHomeScreenZoomLevel
        {
            get
            {
                // The cast unwraps the RealmInteger; without it the conditional's two branches
                // would not share one type.
                return IsManaged
                    ? (Int32)this.GetRealmIntegerValue<Int32>(nameof(DefaultHomeScreenZoomLevel))
                    : this.defaultHomeScreenZoomLevel;
            }
            set
            {
                if (this.IsManaged)
                {
                    // Writes through the realm integer setter for the named property; this needs
                    // an open write transaction like every other managed setter.
                    this.SetRealmIntegerValue<Int32>(nameof(DefaultHomeScreenZoomLevel), value);
                    return;
                }

                this.defaultHomeScreenZoomLevel = value;
                this.RaisePropertyChanged(nameof(DefaultHomeScreenZoomLevel));
            }
        }
        /// <summary>
        /// Same realm-integer handling as DefaultHomeScreenZoomLevel. It is copied as-is from the
        /// response with no range check.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Int32 DefaultBookingAcceptZoomLevel
        {
            get
            {
                return IsManaged
                    ? (Int32)this.GetRealmIntegerValue<Int32>(nameof(DefaultBookingAcceptZoomLevel))
                    : this.defaultBookingAcceptZoomLevel;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetRealmIntegerValue<Int32>(nameof(DefaultBookingAcceptZoomLevel), value);
                    return;
                }

                this.defaultBookingAcceptZoomLevel = value;
                this.RaisePropertyChanged(nameof(DefaultBookingAcceptZoomLevel));
            }
        }
        /// <summary>
        /// Plain boolean flag. UpdateDetails overwrites it on every call, not only when something
        /// is out of sync.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean PromocodeEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(PromocodeEnabled))
                    : this.promocodeEnabled;
            }
            //If object is in realm, RealmObject PropertyChanged handles broadcast
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(PromocodeEnabled), value);
                    return;
                }

                this.promocodeEnabled = value;
                this.RaisePropertyChanged(nameof(PromocodeEnabled));
            }
        }
        /// <summary>
        /// The stored name comes from this property (TermsAndConditionsUrl), while the backing
        /// field is spelled termsAndConditionsURL. Only the property name keys the realm value.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string TermsAndConditionsUrl
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(TermsAndConditionsUrl))
                    : this.termsAndConditionsURL;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(TermsAndConditionsUrl), value);
                    return;
                }

                this.termsAndConditionsURL = value;
                this.RaisePropertyChanged(nameof(TermsAndConditionsUrl));
            }
        }
        /// <summary>
        /// Overwritten unconditionally by UpdateDetails. A null from the server clears the stored
        /// value.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string PrivacyPolicyUrl
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(PrivacyPolicyUrl))
                    : this.privacyPolicyURL;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(PrivacyPolicyUrl), value);
                    return;
                }

                this.privacyPolicyURL = value;
                this.RaisePropertyChanged(nameof(PrivacyPolicyUrl));
            }
        }
        /// <summary>
        /// Boolean flag copied directly from the response in both the constructor and
        /// UpdateDetails.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public bool ShowConfirmBookingMessage
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(ShowConfirmBookingMessage))
                    : this.showConfirmBookingMessage;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(ShowConfirmBookingMessage), value);
                    return;
                }

                this.showConfirmBookingMessage = value;
                this.RaisePropertyChanged(nameof(ShowConfirmBookingMessage));
            }
        }
        /// <summary>
        /// Version stamp for the JSON in BookingFeaturesJson. Both are replaced together when the
        /// BookingFeatures section is not in sync.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string BookingFeaturesDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(BookingFeaturesDataStamp))
                    : this.bookingFeaturesDataStamp;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(BookingFeaturesDataStamp), value);
                    return;
                }

                this.bookingFeaturesDataStamp = value;
                this.RaisePropertyChanged(nameof(BookingFeaturesDataStamp));
            }
        }
        /// <summary>
        /// Not persisted ([Ignored]). Each read deserializes BookingFeaturesJson into a new list,
        /// so changes made to the returned list are not saved, and repeated reads repeat the parse.
        /// </summary>
        [Ignored]
        public List<BookingFeature> BookingFeatures
        {
            get
            {
                // Null, empty or whitespace-only JSON gives an empty list instead of calling the
                // deserializer.
                if (String.IsNullOrWhiteSpace(BookingFeaturesJson))
                    return new List<BookingFeature>();

                // If Data was null when stored, SerializeObject wrote the text "null". That text
                // is not blank, so this line runs and returns null rather than an empty list.
                // Malformed JSON makes JsonConvert throw here.
                return JsonConvert.DeserializeObject<List<BookingFeature>>(BookingFeaturesJson);
            }
        }
        /// <summary>
        /// Raw JSON behind BookingFeatures. Writing it directly skips any validation, so whatever
        /// is stored is parsed on the next read.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string BookingFeaturesJson
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(BookingFeaturesJson))
                    : this.bookingFeaturesJson;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(BookingFeaturesJson), value);
                    return;
                }

                this.bookingFeaturesJson = value;
                this.RaisePropertyChanged(nameof(BookingFeaturesJson));
            }
        }

        /// <summary>
        /// Boolean flag overwritten on every UpdateDetails call.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public bool ForceRateLastCompletedBooking
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(ForceRateLastCompletedBooking))
                    : this.forceRateLastCompletedBooking;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(ForceRateLastCompletedBooking), value);
                    return;
                }

                this.forceRateLastCompletedBooking = value;
                this.RaisePropertyChanged(nameof(ForceRateLastCompletedBooking));
            }
        }            
        /// <summary>
        /// Display label text copied from the response; null if the response has none.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string TipLabel
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(TipLabel))
                    : this.tipLabel;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(TipLabel), value);
                    return;
                }

                this.tipLabel = value;
                this.RaisePropertyChanged(nameof(TipLabel));
            }
        }
        /// <summary>
        /// A double read and written through the realm's double accessors. The value is copied
        /// unchanged from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public double RequiredAccuracy
        {
            get
            {
                return IsManaged
                    ? this.GetDoubleValue(nameof(RequiredAccuracy))
                    : this.requiredAccuracy;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetDoubleValue(nameof(RequiredAccuracy), value);
                    return;
                }

                this.requiredAccuracy = value;
                this.RaisePropertyChanged(nameof(RequiredAccuracy));
            }
        }
        /// <summary>
        /// Version stamp for DriverRatingFeedbackOptionsJson, replaced only when that section
        /// reports InSync No.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string DriverRatingFeedbackOptionsDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DriverRatingFeedbackOptionsDataStamp))
                    : this.driverRatingFeedbackOptionsDataStamp;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DriverRatingFeedbackOptionsDataStamp), value);
                    return;
                }

                this.driverRatingFeedbackOptionsDataStamp = value;
                this.RaisePropertyChanged(nameof(DriverRatingFeedbackOptionsDataStamp));
            }
        }
        /// <summary>
        /// Decoded on every read and not persisted. A blank string gives an empty List, while
        /// stored JSON gives an array. Arrays are fixed-size, so Add or Remove on the returned
        /// IList throws NotSupportedException in that case.
        /// </summary>
        [Ignored]
        public IList<NameIdentifierPair> DriverRatingFeedbackOptions
        {
            get 
            {
                // Whitespace-only text counts as blank and gives a new empty
                // List<NameIdentifierPair>.
                if (String.IsNullOrWhiteSpace(DriverRatingFeedbackOptionsJson))
                    return new List<NameIdentifierPair>();
                else
                    return JsonConvert.DeserializeObject<NameIdentifierPair[]>(DriverRatingFeedbackOptionsJson);
            }
        }
        /// <summary>
        /// JSON text of the feedback options, produced by JsonConvert.SerializeObject on the
        /// response list.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string DriverRatingFeedbackOptionsJson
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DriverRatingFeedbackOptionsJson))
                    : this.driverRatingFeedbackOptionsJson;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DriverRatingFeedbackOptionsJson), value);
                    return;
                }

                this.driverRatingFeedbackOptionsJson = value;
                this.RaisePropertyChanged(nameof(DriverRatingFeedbackOptionsJson));
            }
        }
        /// <summary>
        /// Version stamp for the promotion options JSON; the update rule matches the feedback
        /// options.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string DriverRatingPromotionOptionsDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DriverRatingPromotionOptionsDataStamp))
                    : this.driverRatingPromotionOptionsDataStamp;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DriverRatingPromotionOptionsDataStamp), value);
                    return;
                }

                this.driverRatingPromotionOptionsDataStamp = value;
                this.RaisePropertyChanged(nameof(DriverRatingPromotionOptionsDataStamp));
            }
        }
        /// <summary>
        /// Same decode-on-read behaviour as DriverRatingFeedbackOptions. It returns an array for
        /// stored JSON and a List when the JSON is blank.
        /// </summary>
        [Ignored]
        public IList<NameIdentifierPair> DriverRatingPromotionOptions
        {
            get
            {
                // A stored "null" text passes this check and deserializes to null, so callers can
                // receive null here.
                if (String.IsNullOrWhiteSpace(DriverRatingPromotionOptionsJson))
                    return new List<NameIdentifierPair>();
                else
                    return JsonConvert.DeserializeObject<NameIdentifierPair[]>(DriverRatingPromotionOptionsJson);
            }
        }
        /// <summary>
        /// JSON text of the promotion options. It is kept only in this string form in the realm.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string DriverRatingPromotionOptionsJson
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DriverRatingPromotionOptionsJson))
                    : this.driverRatingPromotionOptionsJson;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DriverRatingPromotionOptionsJson), value);
                    return;
                }

                this.driverRatingPromotionOptionsJson = value;
                this.RaisePropertyChanged(nameof(DriverRatingPromotionOptionsJson));
            }
        }
        /// <summary>
        /// Display label copied from the response each time.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string CarLabel
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(CarLabel))
                    : this.carLabel;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(CarLabel), value);
                    return;
                }

                this.carLabel = value;
                this.RaisePropertyChanged(nameof(CarLabel));
            }
        }
        /// <summary>
        /// Private persisted string. The realm stores the enum name, and callers use
        /// DefaultMapProvider instead.
        /// </summary>
        [Preserve]
        [WovenProperty]
        private string DefaultMapProviderString
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DefaultMapProviderString))
                    : this.defaultMapProviderString;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DefaultMapProviderString), value);
                    return;
                }

                this.defaultMapProviderString = value;
                this.RaisePropertyChanged(nameof(DefaultMapProviderString));
            }
        }
        /// <summary>
        /// Enum.Parse is case-sensitive here. It throws ArgumentNullException when the stored
        /// string is null (for example if Enum.GetName found no matching member) and
        /// ArgumentException for a name that is not a MapProvider member. A name written by
        /// Enum.GetName from a defined value parses back to that same member.
        /// </summary>
        [Ignored]
        public MapProvider DefaultMapProvider => (MapProvider)Enum.Parse(typeof(MapProvider), DefaultMapProviderString);

        /// <summary>
        /// Private string holding a PlacesProvider member name for the home area.
        /// </summary>
        [Preserve]
        [WovenProperty]
        private string DefaultHomePlacesProviderString
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DefaultHomePlacesProviderString))
                    : this.defaultHomePlacesProviderString;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DefaultHomePlacesProviderString), value);
                    return;
                }

                this.defaultHomePlacesProviderString = value;
                this.RaisePropertyChanged(nameof(DefaultHomePlacesProviderString));
            }
        }
        /// <summary>
        /// Parses on every read, so a bad or null stored name throws at the point of use, not when
        /// the value is stored.
        /// </summary>
        [Ignored]
        public PlacesProvider DefaultHomePlacesProvider => (PlacesProvider)Enum.Parse(typeof(PlacesProvider), DefaultHomePlacesProviderString);

        /// <summary>
        /// Private string holding a PlacesProvider member name for roaming.
        /// </summary>
        [Preserve]
        [WovenProperty]
        private string DefaultRoamingPlacesProviderString
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(DefaultRoamingPlacesProviderString))
                    : this.defaultRoamingPlacesProviderString;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(DefaultRoamingPlacesProviderString), value);
                    return;
                }

                this.defaultRoamingPlacesProviderString = value;
                this.RaisePropertyChanged(nameof(DefaultRoamingPlacesProviderString));
            }
        }
        /// <summary>
        /// Same parse rules as DefaultHomePlacesProvider, applied to the roaming name.
        /// </summary>
        [Ignored]
        public PlacesProvider DefaultRoamingPlacesProvider => (PlacesProvider)Enum.Parse(typeof(PlacesProvider), DefaultRoamingPlacesProviderString);

        /// <summary>
        /// Boolean flag overwritten unconditionally by UpdateDetails.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public bool RoamingEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(RoamingEnabled))
                    : this.roamingEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(RoamingEnabled), value);
                    return;
                }

                this.roamingEnabled = value;
                this.RaisePropertyChanged(nameof(RoamingEnabled));
            }
        }


        /// <summary>
        /// Version stamp for RidePayDisplayText. Both are replaced together when the section
        /// reports InSync No.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string RidePayDisplayTextDataStamp
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(RidePayDisplayTextDataStamp))
                    : this.ridePayDisplayTextDataStamp;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(RidePayDisplayTextDataStamp), value);
                    return;
                }

                this.ridePayDisplayTextDataStamp = value;
                this.RaisePropertyChanged(nameof(RidePayDisplayTextDataStamp));
            }
        }
        /// <summary>
        /// Display text held with its stamp, so it is kept unchanged across updates while the
        /// server reports it in sync.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string RidePayDisplayText
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(RidePayDisplayText))
                    : this.ridePayDisplayText;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(RidePayDisplayText), value);
                    return;
                }

                this.ridePayDisplayText = value;
                this.RaisePropertyChanged(nameof(RidePayDisplayText));
            }
        }


        /// <summary>
        /// Boolean flag copied directly from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean RidePayEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(RidePayEnabled))
                    : this.ridePayEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(RidePayEnabled), value);
                    return;
                }

                this.ridePayEnabled = value;
                this.RaisePropertyChanged(nameof(RidePayEnabled));
            }
        }

        /// <summary>
        /// Boolean flag copied directly from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean DisplayDriverPhoto
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(DisplayDriverPhoto))
                    : this.displayDriverPhoto;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(DisplayDriverPhoto), value);
                    return;
                }

                this.displayDriverPhoto = value;
                this.RaisePropertyChanged(nameof(DisplayDriverPhoto));
            }
        }



        /// <summary>
        /// String copied from the response on every update; null when the response carries none.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string GoogleClientID
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(GoogleClientID))
                    : this.googleClientID;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(GoogleClientID), value);
                    return;
                }

                this.googleClientID = value;
                this.RaisePropertyChanged(nameof(GoogleClientID));
            }
        }

        /// <summary>
        /// Persisted in the realm as a plain string, like every other string property here, and
        /// overwritten on every update.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string GooglePrivateKey
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(GooglePrivateKey))
                    : this.googlePrivateKey;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(GooglePrivateKey), value);
                    return;
                }

                this.googlePrivateKey = value;
                this.RaisePropertyChanged(nameof(GooglePrivateKey));
            }
        }



        /// <summary>
        /// Boolean flag overwritten on each UpdateDetails call.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public bool MapRoutingEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(MapRoutingEnabled))
                    : this.mapRoutingEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(MapRoutingEnabled), value);
                    return;
                }

                this.mapRoutingEnabled = value;
                this.RaisePropertyChanged(nameof(MapRoutingEnabled));
            }
        }



        /// <summary>
        /// Message text copied from the response; null when absent.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string WidePickupMessage
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(WidePickupMessage))
                    : this.widePickupMessage;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(WidePickupMessage), value);
                    return;
                }

                this.widePickupMessage = value;
                this.RaisePropertyChanged(nameof(WidePickupMessage));
            }
        }



        /// <summary>
        /// Stored as a realm integer and cast back to int on read, like the zoom levels. No range
        /// check is applied.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public int NearestCarEstimatedKmDistanceMultiplier
        {
            get
            {
                return IsManaged
                    ? (int)this.GetRealmIntegerValue<int>(nameof(NearestCarEstimatedKmDistanceMultiplier))
                    : this.nearestCarEstimatedKmDistanceMultiplier;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetRealmIntegerValue<int>(nameof(NearestCarEstimatedKmDistanceMultiplier), value);
                    return;
                }

                this.nearestCarEstimatedKmDistanceMultiplier = value;
                this.RaisePropertyChanged(nameof(NearestCarEstimatedKmDistanceMultiplier));
            }
        }



        /// <summary>
        /// String copied from the response as-is.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string ServiceFeeLink
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(ServiceFeeLink))
                    : this.serviceFeeLink;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(ServiceFeeLink), value);
                    return;
                }

                this.serviceFeeLink = value;
                this.RaisePropertyChanged(nameof(ServiceFeeLink));
            }
        }


        /// <summary>
        /// Persisted as a plain string and replaced on every update.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string UrlShortenerAPIKey
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(UrlShortenerAPIKey))
                    : this.urlShortenerAPIKey;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(UrlShortenerAPIKey), value);
                    return;
                }

                this.urlShortenerAPIKey = value;
                this.RaisePropertyChanged(nameof(UrlShortenerAPIKey));
            }
        }


        /// <summary>
        /// String copied unchanged from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string FieldNameTip
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(FieldNameTip))
                    : this.fieldNameTip;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(FieldNameTip), value);
                    return;
                }

                this.fieldNameTip = value;
                this.RaisePropertyChanged(nameof(FieldNameTip));
            }
        }


        /// <summary>
        /// String copied unchanged from the response; UpdateDetails overwrites it even when null.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string GoogleBrowserAPIKey
        {
            get
            {
                return IsManaged
                    ? this.GetStringValue(nameof(GoogleBrowserAPIKey))
                    : this.googleBrowserAPIKey;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetStringValue(nameof(GoogleBrowserAPIKey), value);
                    return;
                }

                this.googleBrowserAPIKey = value;
                this.RaisePropertyChanged(nameof(GoogleBrowserAPIKey));
            }
        }



        /// <summary>
        /// Boolean flag copied from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean IsSMSVerificationEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(IsSMSVerificationEnabled))
                    : this.isSMSVerificationEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(IsSMSVerificationEnabled), value);
                    return;
                }

                this.isSMSVerificationEnabled = value;
                this.RaisePropertyChanged(nameof(IsSMSVerificationEnabled));
            }
        }

        /// <summary>
        /// Boolean flag copied from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean RidePayPromocodeEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(RidePayPromocodeEnabled))
                    : this.ridePayPromocodeEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(RidePayPromocodeEnabled), value);
                    return;
                }

                this.ridePayPromocodeEnabled = value;
                this.RaisePropertyChanged(nameof(RidePayPromocodeEnabled));
            }
        }

        /// <summary>
        /// Boolean flag copied from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean FixedPriceEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(FixedPriceEnabled))
                    : this.fixedPriceEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(FixedPriceEnabled), value);
                    return;
                }

                this.fixedPriceEnabled = value;
                this.RaisePropertyChanged(nameof(FixedPriceEnabled));
            }
        }

        /// <summary>
        /// Boolean flag stored on its own. Nothing in this class ties it to FixedPriceEnabled.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean PromptUserToChangeToFixedPrice
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(PromptUserToChangeToFixedPrice))
                    : this.promptUserToChangeToFixedPrice;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(PromptUserToChangeToFixedPrice), value);
                    return;
                }

                this.promptUserToChangeToFixedPrice = value;
                this.RaisePropertyChanged(nameof(PromptUserToChangeToFixedPrice));
            }
        }

        /// <summary>
        /// Boolean flag copied from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean SplitPayEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(SplitPayEnabled))
                    : this.splitPayEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(SplitPayEnabled), value);
                    return;
                }

                this.splitPayEnabled = value;
                this.RaisePropertyChanged(nameof(SplitPayEnabled));
            }
        }


        /// <summary>
        /// Boolean flag copied from the response.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean TrackMyTaxiEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(TrackMyTaxiEnabled))
                    : this.trackMyTaxiEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(TrackMyTaxiEnabled), value);
                    return;
                }

                this.trackMyTaxiEnabled = value;
                this.RaisePropertyChanged(nameof(TrackMyTaxiEnabled));
            }
        }

        /// <summary>
        /// Last persisted property. CopyToRealm ends with its matching block.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public Boolean DataFieldsEnabled
        {
            get
            {
                return IsManaged
                    ? this.GetBooleanValue(nameof(DataFieldsEnabled))
                    : this.dataFieldsEnabled;
            }
            set
            {
                if (this.IsManaged)
                {
                    this.SetBooleanValue(nameof(DataFieldsEnabled), value);
                    return;
                }

                this.dataFieldsEnabled = value;
                this.RaisePropertyChanged(nameof(DataFieldsEnabled));
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor, preserved so the object can be created without arguments;
        /// RealmHelper.CreateInstance calls it. Every field starts at its default.
        /// </summary>
        [Preserve]
        public AppConfiguration()
        { }

        /// <summary>
        /// Builds an unmanaged instance, so every assignment below goes to a backing field and
        /// raises PropertyChanged. It reads appConfig without a null check, so a null argument
        /// throws NullReferenceException on the first line.
        /// </summary>
        public AppConfiguration(ConfigurationResponseData appConfig)
        {
            FacebookLoginEnabled = appConfig.FacebookLoginEnabled;
            // Null-conditional access at each step leaves the stamp null when the Disclaimer
            // section or its DataStamp is missing. The "as String" turns the object returned by
            // Clone back into a string, or null.
            DisclaimerDataStamp = appConfig.Disclaimer?.DataStamp?.Clone() as String;
            Disclaimer = appConfig.Disclaimer?.Data?.Clone() as String;
            TermsAndConditionsDataStamp = appConfig.TermsAndConditions?.DataStamp?.Clone() as String;
            TermsAndConditions = appConfig.TermsAndConditions?.Data?.Clone() as String;
            DefaultHomeScreenZoomLevel = appConfig.DefaultHomeScreenZoomLevel;
            DefaultBookingAcceptZoomLevel = appConfig.DefaultBookingAcceptZoomLevel;
            PromocodeEnabled = appConfig.PromocodeEnabled;
            TermsAndConditionsUrl = appConfig.TermsAndConditionsUrl?.Clone() as String;
            PrivacyPolicyUrl = appConfig.PrivacyPolicyUrl?.Clone() as String;
            ShowConfirmBookingMessage = appConfig.ShowConfirmBookingMessage;
            BookingFeaturesDataStamp = appConfig.BookingFeatures?.DataStamp?.Clone() as String;
            // Unlike the string sections, the list is turned into JSON text. A missing section or
            // null Data is written as the text "null", which BookingFeatures later decodes to
            // null.
            BookingFeaturesJson = JsonConvert.SerializeObject(appConfig.BookingFeatures?.Data);
            ForceRateLastCompletedBooking = appConfig.ForceRateLastCompletedBooking;
            TipLabel = appConfig.TipLabel?.Clone() as String;
            RequiredAccuracy = appConfig.RequiredAccuracy;
            DriverRatingFeedbackOptionsDataStamp = appConfig.DriverRatingFeedbackOptions?.DataStamp?.Clone() as String;
            DriverRatingFeedbackOptionsJson = JsonConvert.SerializeObject(appConfig.DriverRatingFeedbackOptions?.Data);
            DriverRatingPromotionOptionsDataStamp = appConfig.DriverRatingPromotionOptions?.DataStamp?.Clone() as String;
            DriverRatingPromotionOptionsJson = JsonConvert.SerializeObject(appConfig.DriverRatingPromotionOptions?.Data);
            CarLabel = appConfig.CarLabel?.Clone() as String;
            // Enum.GetName returns null for a value that is not a defined member, so the stored
            // string can be null and DefaultMapProvider would then throw on read.
            DefaultMapProviderString = Enum.GetName(typeof(MapProvider), appConfig.DefaultMapProvider);
            DefaultHomePlacesProviderString = Enum.GetName(typeof(PlacesProvider), appConfig.DefaultHomePlacesProvider);
            DefaultRoamingPlacesProviderString = Enum.GetName(typeof(PlacesProvider), appConfig.DefaultRoamingPlacesProvider);
            RoamingEnabled = appConfig.RoamingEnabled;

            // The ride-pay text and its stamp are read from the same response section, so they
            // stay paired.
            RidePayDisplayTextDataStamp = appConfig.RidePayDisplayText?.DataStamp?.Clone() as String;
            RidePayDisplayText = appConfig.RidePayDisplayText?.Data?.Clone() as String;

            RidePayEnabled = appConfig.RidePayEnabled;
            DisplayDriverPhoto = appConfig.DisplayDriverPhoto;

            // Plain strings with no stamp are copied unconditionally, null included.
            GoogleClientID = appConfig.GoogleClientID?.Clone() as String;
            GooglePrivateKey = appConfig.GooglePrivateKey?.Clone() as String;
            MapRoutingEnabled = appConfig.MapRoutingEnabled;
            WidePickupMessage = appConfig.WidePickupMessage?.Clone() as String;
            NearestCarEstimatedKmDistanceMultiplier = appConfig.NearestCarEstimatedKmDistanceMultiplier;
            ServiceFeeLink = appConfig.ServiceFeeLink?.Clone() as String;
            UrlShortenerAPIKey = appConfig.UrlShortenerAPIKey?.Clone() as String;
            FieldNameTip = appConfig.FieldNameTip?.Clone() as String;
            GoogleBrowserAPIKey = appConfig.GoogleBrowserAPIKey?.Clone() as String;
            IsSMSVerificationEnabled = appConfig.IsSMSVerificationEnabled;
            RidePayPromocodeEnabled = appConfig.RidePayPromocodeEnabled;
            FixedPriceEnabled = appConfig.FixedPriceEnabled;
            PromptUserToChangeToFixedPrice = appConfig.PromptUserToChangeToFixedPrice;
            SplitPayEnabled = appConfig.SplitPayEnabled;
            TrackMyTaxiEnabled = appConfig.TrackMyTaxiEnabled;
            DataFieldsEnabled = appConfig.DataFieldsEnabled;
        }

        /// <summary>
        /// Refreshes this instance from a new response inside one write transaction on the given
        /// realm. If the object is managed by that realm, each setter writes to the stored row.
        /// Sections with a DataStamp are replaced only when the server says they are out of sync;
        /// all other values are overwritten every time.
        /// </summary>
        public void UpdateDetails(ConfigurationResponseData appConfig, Realm realm)
        {
            // Opening the transaction first is required because managed setters only work inside a
            // write. If anything throws before Commit, disposing the transaction at the end of the
            // using block rolls back every assignment made so far.
            using (var txn = realm.BeginWrite())
            {
                FacebookLoginEnabled = appConfig.FacebookLoginEnabled;
                // Only InSyncCode.No replaces the stored stamp and text. Any other code, or a
                // missing section (the null-conditional yields null, which is not equal to No),
                // keeps the values already stored.
                if (appConfig.Disclaimer?.InSync == DataStampedResponse<String>.InSyncCode.No)
                {
                    DisclaimerDataStamp = appConfig.Disclaimer?.DataStamp?.Clone() as String;
                    Disclaimer = appConfig.Disclaimer?.Data?.Clone() as String;
                }
                if (appConfig.TermsAndConditions?.InSync == DataStampedResponse<String>.InSyncCode.No)
                {
                    TermsAndConditionsDataStamp = appConfig.TermsAndConditions?.DataStamp?.Clone() as String;
                    TermsAndConditions = appConfig.TermsAndConditions?.Data?.Clone() as String;
                }
                // Zoom levels and the other unstamped scalars are overwritten on every call.
                DefaultHomeScreenZoomLevel = appConfig.DefaultHomeScreenZoomLevel;
                DefaultBookingAcceptZoomLevel = appConfig.DefaultBookingAcceptZoomLevel;
                PromocodeEnabled = appConfig.PromocodeEnabled;
                TermsAndConditionsUrl = appConfig.TermsAndConditionsUrl?.Clone() as String;
                PrivacyPolicyUrl = appConfig.PrivacyPolicyUrl?.Clone() as String;
                ShowConfirmBookingMessage = appConfig.ShowConfirmBookingMessage;
                // The generic argument must match the section's payload type
                // (List<BookingFeature>) for the InSyncCode comparison to compile, so each stamped
                // section compares against its own DataStampedResponse<T> type.
                if (appConfig.BookingFeatures?.InSync == DataStampedResponse<List<BookingFeature>>.InSyncCode.No)
                {
                    BookingFeaturesDataStamp = appConfig.BookingFeatures?.DataStamp?.Clone() as String;
                    // Serialized the same way as in the constructor, so a null Data list is stored
                    // as the text "null".
                    BookingFeaturesJson = JsonConvert.SerializeObject(appConfig.BookingFeatures?.Data);
                }
                ForceRateLastCompletedBooking = appConfig.ForceRateLastCompletedBooking;
                TipLabel = appConfig.TipLabel?.Clone() as String;
                RequiredAccuracy = appConfig.RequiredAccuracy;
                // Feedback and promotion options share the NameIdentifierPair payload type but are
                // checked on their own, so one can refresh while the other is kept.
                if (appConfig.DriverRatingFeedbackOptions?.InSync == DataStampedResponse<List<NameIdentifierPair>>.InSyncCode.No)
                {
                    DriverRatingFeedbackOptionsDataStamp = appConfig.DriverRatingFeedbackOptions?.DataStamp?.Clone() as String;
                    DriverRatingFeedbackOptionsJson = JsonConvert.SerializeObject(appConfig.DriverRatingFeedbackOptions?.Data);
                }
                if (appConfig.DriverRatingPromotionOptions?.InSync == DataStampedResponse<List<NameIdentifierPair>>.InSyncCode.No)
                {
                    DriverRatingPromotionOptionsDataStamp = appConfig.DriverRatingPromotionOptions?.DataStamp?.Clone() as String;
                    DriverRatingPromotionOptionsJson = JsonConvert.SerializeObject(appConfig.DriverRatingPromotionOptions?.Data);
                }
                CarLabel = appConfig.CarLabel?.Clone() as String;
                // Provider names are rewritten on every call. An undefined enum value stores null,
                // and the matching enum property throws on its next read.
                DefaultMapProviderString = Enum.GetName(typeof(MapProvider), appConfig.DefaultMapProvider);
                DefaultHomePlacesProviderString = Enum.GetName(typeof(PlacesProvider), appConfig.DefaultHomePlacesProvider);
                DefaultRoamingPlacesProviderString = Enum.GetName(typeof(PlacesProvider), appConfig.DefaultRoamingPlacesProvider);
                RoamingEnabled = appConfig.RoamingEnabled;
                // This test writes appConfig?. while the earlier lines use appConfig directly.
                // Either way a missing RidePayDisplayText section leaves the stored text and stamp
                // unchanged.
                if (appConfig?.RidePayDisplayText?.InSync == DataStampedResponse<String>.InSyncCode.No)
                {
                    RidePayDisplayTextDataStamp = appConfig.RidePayDisplayText?.DataStamp?.Clone() as String;
                    RidePayDisplayText = appConfig.RidePayDisplayText?.Data?.Clone() as String;
                }

                RidePayEnabled = appConfig.RidePayEnabled;
                DisplayDriverPhoto = appConfig.DisplayDriverPhoto;

                GoogleClientID = appConfig.GoogleClientID?.Clone() as String;
                GooglePrivateKey = appConfig.GooglePrivateKey?.Clone() as String;
                MapRoutingEnabled = appConfig.MapRoutingEnabled;
                WidePickupMessage = appConfig.WidePickupMessage?.Clone() as String;
                NearestCarEstimatedKmDistanceMultiplier = appConfig.NearestCarEstimatedKmDistanceMultiplier;
                ServiceFeeLink = appConfig.ServiceFeeLink?.Clone() as String;
                UrlShortenerAPIKey = appConfig.UrlShortenerAPIKey?.Clone() as String;
                FieldNameTip = appConfig.FieldNameTip?.Clone() as String;
                GoogleBrowserAPIKey = appConfig.GoogleBrowserAPIKey?.Clone() as String;
                IsSMSVerificationEnabled = appConfig.IsSMSVerificationEnabled;
                RidePayPromocodeEnabled = appConfig.RidePayPromocodeEnabled;
                FixedPriceEnabled = appConfig.FixedPriceEnabled;
                PromptUserToChangeToFixedPrice = appConfig.PromptUserToChangeToFixedPrice;
                SplitPayEnabled = appConfig.SplitPayEnabled;
                TrackMyTaxiEnabled = appConfig.TrackMyTaxiEnabled;
                DataFieldsEnabled = appConfig.DataFieldsEnabled;

                // Commit makes all of the above visible together. Without it, leaving the using
                // block discards every change.
                txn.Commit();
            }
        }
        #endregion

        #region Woven code

        /// <summary>
        /// Implements IReflectableType by returning type info for AppConfiguration from
        /// TypeInfoHelper, so reflection through this interface sees the class's own members.
        /// </summary>
        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<AppConfiguration>();
        }

        /// <summary>
        /// Helper tied to the class by the [Woven] attribute. It copies field values into a stored
        /// row, creates blank instances and reports that the class has no primary key.
        /// </summary>
        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Copies each backing field through its public property. The property writes to the
            /// realm when the instance is managed and to the field otherwise. With skipDefaults
            /// true, values equal to their type default (false, 0, 0.0, null) are skipped and the
            /// stored value is left as it is. The update flag is not read.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast throws InvalidCastException for any other RealmObject type, so this
                // helper must only be given AppConfiguration instances.
                var typedInstance = (AppConfiguration)instance;

                // Example: with skipDefaults true and facebookLoginEnabled false, the test is
                // false || false, so the assignment is skipped. With skipDefaults false it always
                // runs, writing false.
                if (!skipDefaults || typedInstance.facebookLoginEnabled != default(bool))
                {
                    typedInstance.FacebookLoginEnabled = typedInstance.facebookLoginEnabled;
                }

                // For strings the default is null, so with skipDefaults an empty string is still
                // copied and only null is skipped.
                if (!skipDefaults || typedInstance.disclaimerDataStamp != default(string))
                {
                    typedInstance.DisclaimerDataStamp = typedInstance.disclaimerDataStamp;
                }

                if (!skipDefaults || typedInstance.disclaimer != default(string))
                {
                    typedInstance.Disclaimer = typedInstance.disclaimer;
                }

                if (!skipDefaults || typedInstance.termsAndConditionsDataStamp != default(string))
                {
                    typedInstance.TermsAndConditionsDataStamp = typedInstance.termsAndConditionsDataStamp;
                }

                if (!skipDefaults || typedInstance.termsAndConditions != default(string))
                {
                    typedInstance.TermsAndConditions = typedInstance.termsAndConditions;
                }

                // Int32 default is 0, so a zoom level of 0 is not written when skipDefaults is
                // true.
                if (!skipDefaults || typedInstance.defaultHomeScreenZoomLevel != default(Int32))
                {
                    typedInstance.DefaultHomeScreenZoomLevel = typedInstance.defaultHomeScreenZoomLevel;
                }

                if (!skipDefaults || typedInstance.defaultBookingAcceptZoomLevel != default(Int32))
                {
                    typedInstance.DefaultBookingAcceptZoomLevel = typedInstance.defaultBookingAcceptZoomLevel;
                }

                if (!skipDefaults || typedInstance.promocodeEnabled != default(bool))
                {
                    typedInstance.PromocodeEnabled = typedInstance.promocodeEnabled;
                }

                if (!skipDefaults || typedInstance.termsAndConditionsURL != default(string))
                {
                    typedInstance.TermsAndConditionsUrl = typedInstance.termsAndConditionsURL;
                }

                if (!skipDefaults || typedInstance.privacyPolicyURL != default(string))
                {
                    typedInstance.PrivacyPolicyUrl = typedInstance.privacyPolicyURL;
                }

                if (!skipDefaults || typedInstance.showConfirmBookingMessage != default(bool))
                {
                    typedInstance.ShowConfirmBookingMessage = typedInstance.showConfirmBookingMessage;
                }

                if (!skipDefaults || typedInstance.bookingFeaturesDataStamp != default(string))
                {
                    typedInstance.BookingFeaturesDataStamp = typedInstance.bookingFeaturesDataStamp;
                }

                if (!skipDefaults || typedInstance.bookingFeaturesJson != default(string))
                {
                    typedInstance.BookingFeaturesJson = typedInstance.bookingFeaturesJson;
                }

                if (!skipDefaults || typedInstance.forceRateLastCompletedBooking != default(bool))
                {
                    typedInstance.ForceRateLastCompletedBooking = typedInstance.forceRateLastCompletedBooking;
                }

                if (!skipDefaults || typedInstance.tipLabel != default(string))
                {
                    typedInstance.TipLabel = typedInstance.tipLabel;
                }

                // Compared with default(double), which is 0.0. Any non-zero accuracy is copied,
                // and so is NaN, because NaN != 0.0 is true.
                if (!skipDefaults || typedInstance.requiredAccuracy != default(double))
                {
                    typedInstance.RequiredAccuracy = typedInstance.requiredAccuracy;
                }

                if (!skipDefaults || typedInstance.driverRatingFeedbackOptionsDataStamp != default(string))
                {
                    typedInstance.DriverRatingFeedbackOptionsDataStamp = typedInstance.driverRatingFeedbackOptionsDataStamp;
                }

                if (!skipDefaults || typedInstance.driverRatingFeedbackOptionsJson != default(string))
                {
                    typedInstance.DriverRatingFeedbackOptionsJson = typedInstance.driverRatingFeedbackOptionsJson;
                }

                if (!skipDefaults || typedInstance.driverRatingPromotionOptionsDataStamp != default(string))
                {
                    typedInstance.DriverRatingPromotionOptionsDataStamp = typedInstance.driverRatingPromotionOptionsDataStamp;
                }

                if (!skipDefaults || typedInstance.driverRatingPromotionOptionsJson != default(string))
                {
                    typedInstance.DriverRatingPromotionOptionsJson = typedInstance.driverRatingPromotionOptionsJson;
                }

                if (!skipDefaults || typedInstance.carLabel != default(string))
                {
                    typedInstance.CarLabel = typedInstance.carLabel;
                }

                // The private provider string properties are set through their setters here too,
                // so the stored enum names are copied like every other string.
                if (!skipDefaults || typedInstance.defaultMapProviderString != default(string))
                {
                    typedInstance.DefaultMapProviderString = typedInstance.defaultMapProviderString;
                }

                if (!skipDefaults || typedInstance.defaultHomePlacesProviderString != default(string))
                {
                    typedInstance.DefaultHomePlacesProviderString = typedInstance.defaultHomePlacesProviderString;
                }

                if (!skipDefaults || typedInstance.defaultRoamingPlacesProviderString != default(string))
                {
                    typedInstance.DefaultRoamingPlacesProviderString = typedInstance.defaultRoamingPlacesProviderString;
                }

                if (!skipDefaults || typedInstance.roamingEnabled != default(bool))
                {
                    typedInstance.RoamingEnabled = typedInstance.roamingEnabled;
                }

                if (!skipDefaults || typedInstance.ridePayDisplayTextDataStamp != default(string))
                {
                    typedInstance.RidePayDisplayTextDataStamp = typedInstance.ridePayDisplayTextDataStamp;
                }

                if (!skipDefaults || typedInstance.ridePayDisplayText != default(string))
                {
                    typedInstance.RidePayDisplayText = typedInstance.ridePayDisplayText;
                }

                if (!skipDefaults || typedInstance.ridePayEnabled != default(bool))
                {
                    typedInstance.RidePayEnabled = typedInstance.ridePayEnabled;
                }

                if (!skipDefaults || typedInstance.displayDriverPhoto != default(bool))
                {
                    typedInstance.DisplayDriverPhoto = typedInstance.displayDriverPhoto;
                }

                if (!skipDefaults || typedInstance.googleClientID != default(string))
                {
                    typedInstance.GoogleClientID = typedInstance.googleClientID;
                }

                if (!skipDefaults || typedInstance.googlePrivateKey != default(string))
                {
                    typedInstance.GooglePrivateKey = typedInstance.googlePrivateKey;
                }

                if (!skipDefaults || typedInstance.mapRoutingEnabled != default(bool))
                {
                    typedInstance.MapRoutingEnabled = typedInstance.mapRoutingEnabled;
                }

                if (!skipDefaults || typedInstance.widePickupMessage != default(string))
                {
                    typedInstance.WidePickupMessage = typedInstance.widePickupMessage;
                }

                // The int default 0 is skipped under skipDefaults in the same way as the zoom
                // levels.
                if (!skipDefaults || typedInstance.nearestCarEstimatedKmDistanceMultiplier != default(int))
                {
                    typedInstance.NearestCarEstimatedKmDistanceMultiplier = typedInstance.nearestCarEstimatedKmDistanceMultiplier;
                }

                if (!skipDefaults || typedInstance.serviceFeeLink != default(string))
                {
                    typedInstance.ServiceFeeLink = typedInstance.serviceFeeLink;
                }

                if (!skipDefaults || typedInstance.urlShortenerAPIKey != default(string))
                {
                    typedInstance.UrlShortenerAPIKey = typedInstance.urlShortenerAPIKey;
                }

                if (!skipDefaults || typedInstance.fieldNameTip != default(string))
                {
                    typedInstance.FieldNameTip = typedInstance.fieldNameTip;
                }

                if (!skipDefaults || typedInstance.googleBrowserAPIKey != default(string))
                {
                    typedInstance.GoogleBrowserAPIKey = typedInstance.googleBrowserAPIKey;
                }

                if (!skipDefaults || typedInstance.isSMSVerificationEnabled != default(bool))
                {
                    typedInstance.IsSMSVerificationEnabled = typedInstance.isSMSVerificationEnabled;
                }

                if (!skipDefaults || typedInstance.ridePayPromocodeEnabled != default(bool))
                {
                    typedInstance.RidePayPromocodeEnabled = typedInstance.ridePayPromocodeEnabled;
                }

                if (!skipDefaults || typedInstance.fixedPriceEnabled != default(bool))
                {
                    typedInstance.FixedPriceEnabled = typedInstance.fixedPriceEnabled;
                }

                if (!skipDefaults || typedInstance.promptUserToChangeToFixedPrice != default(bool))
                {
                    typedInstance.PromptUserToChangeToFixedPrice = typedInstance.promptUserToChangeToFixedPrice;
                }

                if (!skipDefaults || typedInstance.splitPayEnabled != default(bool))
                {
                    typedInstance.SplitPayEnabled = typedInstance.splitPayEnabled;
                }

                if (!skipDefaults || typedInstance.trackMyTaxiEnabled != default(bool))
                {
                    typedInstance.TrackMyTaxiEnabled = typedInstance.trackMyTaxiEnabled;
                }

                // Last field copied. A persisted property added later needs its own block here, or
                // its value is lost when an unmanaged instance is stored.
                if (!skipDefaults || typedInstance.dataFieldsEnabled != default(bool))
                {
                    typedInstance.DataFieldsEnabled = typedInstance.dataFieldsEnabled;
                }
            }

            /// <summary>
            /// Returns a fresh unmanaged instance made with the preserved parameterless
            /// constructor, with every field at its default.
            /// </summary>
            [Preserve]
            public RealmObject CreateInstance()
            {
                return new AppConfiguration();
            }

            /// <summary>
            /// The class declares no primary key, so it always reports false.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // The out value must be assigned before returning; null stands for having no key.
                value = null;
                return false;
            }
        }

        #endregion
    }
}
