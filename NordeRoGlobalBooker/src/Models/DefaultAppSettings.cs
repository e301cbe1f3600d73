/*
 * Stores twenty application-wide settings of type int, bool and string as a Realm object that can
 * live detached or stored. Every property follows one pattern. While unmanaged, it reads and
 * writes a private field and raises PropertyChanged. Once IsManaged is true, it reads and writes
 * the realm by a property-name string, with ints going through RealmInteger<int>. The nested
 * RealmHelper moves field values into storage in CopyToRealm. Clone makes a detached copy of all
 * twenty values, and Update copies all twenty from another instance inside a write transaction on
 * a given realm.
 */
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using System;
using System.Reflection;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class DefaultAppSettings : RealmObject, ICloneable, IReflectableType
    {
        /// <summary>
        /// Backing fields for the unmanaged state, each paired with the property of the same name
        /// and ignored once the object is stored. None has a range check, so zero and negative ints
        /// are kept as given.
        /// </summary>
        private int metresMovedFromPickupBeforePromptCancel;
        private int metresMovedFromPickupBeforeAutoCancel;
        private int metresToShowOnApproach;
        private int meterMovedFromLastNearestVehiclesSearchBeforeUpdate;
        private int nearestVehiclesUpdateIntervalSeconds;
        private int foregroundStatusUpdateIntervalSeconds;
        private bool showCreditCardCondition;
        private int statusToastShowTimeSeconds;
        private int defaultNearestCarEstimatedArrivalTime;
        private int considerAsFutureBookingSeconds;
        private int considerAsPastBookingSeconds;
        /// <summary>
        /// String fields start as null; CopyToRealm, Clone and Update all carry null through
        /// without failing.
        /// </summary>
        private string mappingKey;
        private string placesLookupKey;
        private int placesLookupDistanceMetres;
        private string gnafLookupKey;
        private int maxJourneyKms;
        private string maxJourneyMessage;
        private bool pushNotificationEnabled;
        private bool filterNearestCarsByCarType;
        /// <summary>
        /// statusToastShowInterval ends the field list and is also the last entry in CopyToRealm,
        /// Clone and Update; those three lists have to stay in step with the fields.
        /// </summary>
        private int statusToastShowInterval;

        /// <summary>
        /// Helper named by the Woven attribute; the realm uses it to create instances, copy field
        /// values in and ask for a primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Returns a fresh unmanaged instance with every field at its default: 0, false or
            /// null.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new DefaultAppSettings();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Each block assigns a field back through its property. This moves data only when
                // IsManaged is true, since the setter then writes to the realm. On an unmanaged
                // instance it just reassigns the field and raises PropertyChanged.
                var typedInstance = (DefaultAppSettings)instance;
                // With skipDefaults false, every field is written. With it true, a field equal to
                // its default is skipped: metresMovedFromPickupBeforePromptCancel at 0 leaves the
                // stored value alone, while 150 is written.
                if (!skipDefaults || typedInstance.metresMovedFromPickupBeforePromptCancel != default(int))
                {
                    typedInstance.MetresMovedFromPickupBeforePromptCancel = typedInstance.metresMovedFromPickupBeforePromptCancel;
                }

                if (!skipDefaults || typedInstance.metresMovedFromPickupBeforeAutoCancel != default(int))
                {
                    typedInstance.MetresMovedFromPickupBeforeAutoCancel = typedInstance.metresMovedFromPickupBeforeAutoCancel;
                }

                if (!skipDefaults || typedInstance.metresToShowOnApproach != default(int))
                {
                    typedInstance.MetresToShowOnApproach = typedInstance.metresToShowOnApproach;
                }

                // Fields and properties are paired by hand in each block. A new setting needs its
                // own field, property and block here, or its value never reaches storage.
                if (!skipDefaults || typedInstance.meterMovedFromLastNearestVehiclesSearchBeforeUpdate != default(int))
                {
                    typedInstance.MeterMovedFromLastNearestVehiclesSearchBeforeUpdate = typedInstance.meterMovedFromLastNearestVehiclesSearchBeforeUpdate;
                }

                if (!skipDefaults || typedInstance.nearestVehiclesUpdateIntervalSeconds != default(int))
                {
                    typedInstance.NearestVehiclesUpdateIntervalSeconds = typedInstance.nearestVehiclesUpdateIntervalSeconds;
                }

                if (!skipDefaults || typedInstance.foregroundStatusUpdateIntervalSeconds != default(int))
                {
                    typedInstance.ForegroundStatusUpdateIntervalSeconds = typedInstance.foregroundStatusUpdateIntervalSeconds;
                }

                // For bools the default is false, so with skipDefaults true
                // showCreditCardCondition is written only when it is true; this path cannot reset
                // a stored true to false.
                if (!skipDefaults || typedInstance.showCreditCardCondition != default(bool))
                {
                    typedInstance.ShowCreditCardCondition = typedInstance.showCreditCardCondition;
                }

                if (!skipDefaults || typedInstance.statusToastShowTimeSeconds != default(int))
                {
                    typedInstance.StatusToastShowTimeSeconds = typedInstance.statusToastShowTimeSeconds;
                }

                if (!skipDefaults || typedInstance.defaultNearestCarEstimatedArrivalTime != default(int))
                {
                    typedInstance.DefaultNearestCarEstimatedArrivalTime = typedInstance.defaultNearestCarEstimatedArrivalTime;
                }

                // Future and past booking seconds are handled separately; under skipDefaults one
                // may be skipped as 0 while the other is written.
                if (!skipDefaults || typedInstance.considerAsFutureBookingSeconds != default(int))
                {
                    typedInstance.ConsiderAsFutureBookingSeconds = typedInstance.considerAsFutureBookingSeconds;
                }

                if (!skipDefaults || typedInstance.considerAsPastBookingSeconds != default(int))
                {
                    typedInstance.ConsiderAsPastBookingSeconds = typedInstance.considerAsPastBookingSeconds;
                }

                // For strings the default is null: a null mappingKey is skipped when skipDefaults
                // is true, and any non-null value is written.
                if (!skipDefaults || typedInstance.mappingKey != default(string))
                {
                    typedInstance.MappingKey = typedInstance.mappingKey;
                }

                if (!skipDefaults || typedInstance.placesLookupKey != default(string))
                {
                    typedInstance.PlacesLookupKey = typedInstance.placesLookupKey;
                }

                if (!skipDefaults || typedInstance.placesLookupDistanceMetres != default(int))
                {
                    typedInstance.PlacesLookupDistanceMetres = typedInstance.placesLookupDistanceMetres;
                }

                if (!skipDefaults || typedInstance.gnafLookupKey != default(string))
                {
                    typedInstance.GnafLookupKey = typedInstance.gnafLookupKey;
                }

                // maxJourneyKms follows the int rule: 0 is skipped under skipDefaults, so a stored
                // limit is left in place rather than cleared.
                if (!skipDefaults || typedInstance.maxJourneyKms != default(int))
                {
                    typedInstance.MaxJourneyKms = typedInstance.maxJourneyKms;
                }

                if (!skipDefaults || typedInstance.maxJourneyMessage != default(string))
                {
                    typedInstance.MaxJourneyMessage = typedInstance.maxJourneyMessage;
                }

                if (!skipDefaults || typedInstance.pushNotificationEnabled != default(bool))
                {
                    typedInstance.PushNotificationEnabled = typedInstance.pushNotificationEnabled;
                }

                if (!skipDefaults || typedInstance.filterNearestCarsByCarType != default(bool))
                {
                    typedInstance.FilterNearestCarsByCarType = typedInstance.filterNearestCarsByCarType;
                }

                // No block depends on another; each setter writes its own named property.
                if (!skipDefaults || typedInstance.statusToastShowInterval != default(int))
                {
                    typedInstance.StatusToastShowInterval = typedInstance.statusToastShowInterval;
                }
            }

            /// <summary>
            /// Returns false with value null for every instance, so no primary key value is
            /// reported.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Parameterless constructor, kept by Preserve, which CreateInstance and Clone call.
        /// </summary>
        [Preserve]
        public DefaultAppSettings()
        {
        }

        [Preserve]
        [WovenProperty]
        public int MetresMovedFromPickupBeforePromptCancel
        {
            // Managed reads fetch a RealmInteger<int> by the name string and cast it to int;
            // unmanaged reads return the field. The string must equal the stored property name.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("MetresMovedFromPickupBeforePromptCancel");
                return (int)this.metresMovedFromPickupBeforePromptCancel;
            }

            set
            {
                // Managed writes wrap the int in RealmInteger<int> and leave the field untouched;
                // unmanaged writes set the field and raise PropertyChanged with the same name.
                if (IsManaged)
                    SetRealmIntegerValue<int>("MetresMovedFromPickupBeforePromptCancel", (RealmInteger<int>)value);
                else
                {
                    this.metresMovedFromPickupBeforePromptCancel = value;
                    RaisePropertyChanged("MetresMovedFromPickupBeforePromptCancel");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int MetresMovedFromPickupBeforeAutoCancel
        {
            // Same int pattern as the property above. Nothing ties this value to
            // MetresMovedFromPickupBeforePromptCancel, so either one may be larger.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("MetresMovedFromPickupBeforeAutoCancel");
                return (int)this.metresMovedFromPickupBeforeAutoCancel;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("MetresMovedFromPickupBeforeAutoCancel", (RealmInteger<int>)value);
                else
                {
                    this.metresMovedFromPickupBeforeAutoCancel = value;
                    RaisePropertyChanged("MetresMovedFromPickupBeforeAutoCancel");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int MetresToShowOnApproach
        {
            // Reads on a stored instance need no transaction; they fetch the current stored value.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("MetresToShowOnApproach");
                return (int)this.metresToShowOnApproach;
            }

            set
            {
                // The explicit cast is needed because SetRealmIntegerValue takes
                // RealmInteger<int>. A managed write reaches the realm directly, so calling this
                // setter on a stored instance needs an open write transaction, like the one Update
                // opens.
                if (IsManaged)
                    SetRealmIntegerValue<int>("MetresToShowOnApproach", (RealmInteger<int>)value);
                else
                {
                    this.metresToShowOnApproach = value;
                    RaisePropertyChanged("MetresToShowOnApproach");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int MeterMovedFromLastNearestVehiclesSearchBeforeUpdate
        {
            // The name string here must stay identical to the property name as written.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("MeterMovedFromLastNearestVehiclesSearchBeforeUpdate");
                return (int)this.meterMovedFromLastNearestVehiclesSearchBeforeUpdate;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("MeterMovedFromLastNearestVehiclesSearchBeforeUpdate", (RealmInteger<int>)value);
                else
                {
                    this.meterMovedFromLastNearestVehiclesSearchBeforeUpdate = value;
                    RaisePropertyChanged("MeterMovedFromLastNearestVehiclesSearchBeforeUpdate");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int NearestVehiclesUpdateIntervalSeconds
        {
            // When unmanaged, the getter returns the field even if it was never set, giving 0.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("NearestVehiclesUpdateIntervalSeconds");
                return (int)this.nearestVehiclesUpdateIntervalSeconds;
            }

            set
            {
                // Managed and unmanaged values are kept apart: a value set before the object is
                // stored lives in the field and reaches the realm only through CopyToRealm.
                if (IsManaged)
                    SetRealmIntegerValue<int>("NearestVehiclesUpdateIntervalSeconds", (RealmInteger<int>)value);
                else
                {
                    this.nearestVehiclesUpdateIntervalSeconds = value;
                    RaisePropertyChanged("NearestVehiclesUpdateIntervalSeconds");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int ForegroundStatusUpdateIntervalSeconds
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("ForegroundStatusUpdateIntervalSeconds");
                return (int)this.foregroundStatusUpdateIntervalSeconds;
            }

            set
            {
                // Setting the same value again still raises PropertyChanged in the unmanaged
                // branch; no equality check is made.
                if (IsManaged)
                    SetRealmIntegerValue<int>("ForegroundStatusUpdateIntervalSeconds", (RealmInteger<int>)value);
                else
                {
                    this.foregroundStatusUpdateIntervalSeconds = value;
                    RaisePropertyChanged("ForegroundStatusUpdateIntervalSeconds");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool ShowCreditCardCondition
        {
            // Bool properties use GetBooleanValue and SetBooleanValue instead of the RealmInteger
            // path; when unmanaged they fall back to the field, which is false by default.
            get
            {
                if (IsManaged)
                    return GetBooleanValue("ShowCreditCardCondition");
                return this.showCreditCardCondition;
            }

            set
            {
                if (IsManaged)
                    SetBooleanValue("ShowCreditCardCondition", value);
                else
                {
                    this.showCreditCardCondition = value;
                    RaisePropertyChanged("ShowCreditCardCondition");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int StatusToastShowTimeSeconds
        {
            // No validation is done: a negative StatusToastShowTimeSeconds is stored as given.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("StatusToastShowTimeSeconds");
                return (int)this.statusToastShowTimeSeconds;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("StatusToastShowTimeSeconds", (RealmInteger<int>)value);
                else
                {
                    this.statusToastShowTimeSeconds = value;
                    RaisePropertyChanged("StatusToastShowTimeSeconds");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int DefaultNearestCarEstimatedArrivalTime
        {
            get
            {
                // The result depends only on IsManaged at the moment of the call, so the same
                // instance returns its field before storage and the stored value after.
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("DefaultNearestCarEstimatedArrivalTime");
                return (int)this.defaultNearestCarEstimatedArrivalTime;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("DefaultNearestCarEstimatedArrivalTime", (RealmInteger<int>)value);
                else
                {
                    this.defaultNearestCarEstimatedArrivalTime = value;
                    RaisePropertyChanged("DefaultNearestCarEstimatedArrivalTime");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int ConsiderAsFutureBookingSeconds
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("ConsiderAsFutureBookingSeconds");
                return (int)this.considerAsFutureBookingSeconds;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("ConsiderAsFutureBookingSeconds", (RealmInteger<int>)value);
                else
                {
                    this.considerAsFutureBookingSeconds = value;
                    RaisePropertyChanged("ConsiderAsFutureBookingSeconds");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int ConsiderAsPastBookingSeconds
        {
            // ConsiderAsFutureBookingSeconds and ConsiderAsPastBookingSeconds are independent
            // ints; neither setter checks the other.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("ConsiderAsPastBookingSeconds");
                return (int)this.considerAsPastBookingSeconds;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("ConsiderAsPastBookingSeconds", (RealmInteger<int>)value);
                else
                {
                    this.considerAsPastBookingSeconds = value;
                    RaisePropertyChanged("ConsiderAsPastBookingSeconds");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public string MappingKey
        {
            // String properties use GetStringValue and SetStringValue; when unmanaged they return
            // the field, which is null until set.
            get
            {
                if (IsManaged)
                    return GetStringValue("MappingKey");
                return this.mappingKey;
            }

            set
            {
                if (IsManaged)
                    SetStringValue("MappingKey", value);
                else
                {
                    this.mappingKey = value;
                    RaisePropertyChanged("MappingKey");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public string PlacesLookupKey
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("PlacesLookupKey");
                return this.placesLookupKey;
            }

            set
            {
                if (IsManaged)
                    SetStringValue("PlacesLookupKey", value);
                else
                {
                    this.placesLookupKey = value;
                    RaisePropertyChanged("PlacesLookupKey");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int PlacesLookupDistanceMetres
        {
            get
            {
                // PlacesLookupDistanceMetres has no lower bound, so 0 or a negative value is
                // stored as given.
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("PlacesLookupDistanceMetres");
                return (int)this.placesLookupDistanceMetres;
            }

            set
            {
                if (IsManaged)
                    SetRealmIntegerValue<int>("PlacesLookupDistanceMetres", (RealmInteger<int>)value);
                else
                {
                    this.placesLookupDistanceMetres = value;
                    RaisePropertyChanged("PlacesLookupDistanceMetres");
                }
            }
        }

        /// <summary>
        /// JsonProperty makes Newtonsoft.Json read and write this value under GNAFLookupKey, while
        /// the realm still uses the GnafLookupKey name string.
        /// </summary>
        [Preserve]
        [WovenProperty]
        [JsonProperty("GNAFLookupKey")]
        public string GnafLookupKey
        {
            get
            {
                // Managed reads use the name GnafLookupKey, not the JSON name, so the two names
                // serve separate stores.
                if (IsManaged)
                    return GetStringValue("GnafLookupKey");
                return this.gnafLookupKey;
            }

            set
            {
                if (IsManaged)
                    SetStringValue("GnafLookupKey", value);
                else
                {
                    this.gnafLookupKey = value;
                    RaisePropertyChanged("GnafLookupKey");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int MaxJourneyKms
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("MaxJourneyKms");
                return (int)this.maxJourneyKms;
            }

            set
            {
                // MaxJourneyKms is written without any check; a value of 0 is stored like any
                // other.
                if (IsManaged)
                    SetRealmIntegerValue<int>("MaxJourneyKms", (RealmInteger<int>)value);
                else
                {
                    this.maxJourneyKms = value;
                    RaisePropertyChanged("MaxJourneyKms");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public string MaxJourneyMessage
        {
            // When unmanaged, a null message stays null; nothing substitutes text.
            get
            {
                if (IsManaged)
                    return GetStringValue("MaxJourneyMessage");
                return this.maxJourneyMessage;
            }

            set
            {
                // Managed writes hand the string to SetStringValue under the name
                // MaxJourneyMessage; the field keeps whatever it held before storage.
                if (IsManaged)
                    SetStringValue("MaxJourneyMessage", value);
                else
                {
                    this.maxJourneyMessage = value;
                    RaisePropertyChanged("MaxJourneyMessage");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool PushNotificationEnabled
        {
            get
            {
                if (IsManaged)
                    return GetBooleanValue("PushNotificationEnabled");
                return this.pushNotificationEnabled;
            }

            set
            {
                if (IsManaged)
                    SetBooleanValue("PushNotificationEnabled", value);
                else
                {
                    this.pushNotificationEnabled = value;
                    RaisePropertyChanged("PushNotificationEnabled");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool FilterNearestCarsByCarType
        {
            get
            {
                // Reads false until set on an unmanaged instance.
                if (IsManaged)
                    return GetBooleanValue("FilterNearestCarsByCarType");
                return this.filterNearestCarsByCarType;
            }

            set
            {
                // Unmanaged writes raise PropertyChanged after the field changes, so handlers see
                // the new value.
                if (IsManaged)
                    SetBooleanValue("FilterNearestCarsByCarType", value);
                else
                {
                    this.filterNearestCarsByCarType = value;
                    RaisePropertyChanged("FilterNearestCarsByCarType");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public int StatusToastShowInterval
        {
            // StatusToastShowInterval is a separate int from StatusToastShowTimeSeconds; neither
            // is derived from the other.
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("StatusToastShowInterval");
                return (int)this.statusToastShowInterval;
            }

            set
            {
                // Same managed write path as every int property: the value goes to the realm and
                // the field is left unchanged.
                if (IsManaged)
                    SetRealmIntegerValue<int>("StatusToastShowInterval", (RealmInteger<int>)value);
                else
                {
                    this.statusToastShowInterval = value;
                    RaisePropertyChanged("StatusToastShowInterval");
                }
            }
        }

        /// <summary>
        /// Builds a new unmanaged instance and copies all twenty values by reading this object's
        /// getters. A stored source therefore gives its stored values, and the copy is detached
        /// from any realm. Each setter on the copy raises PropertyChanged once.
        /// </summary>
        public object Clone()
        {
            var clone = new DefaultAppSettings();
            // Ints and bools are copied as plain values.
            clone.MetresMovedFromPickupBeforePromptCancel = MetresMovedFromPickupBeforePromptCancel;
            clone.MetresMovedFromPickupBeforeAutoCancel = MetresMovedFromPickupBeforeAutoCancel;
            clone.MetresToShowOnApproach = MetresToShowOnApproach;
            clone.MeterMovedFromLastNearestVehiclesSearchBeforeUpdate = MeterMovedFromLastNearestVehiclesSearchBeforeUpdate;
            clone.NearestVehiclesUpdateIntervalSeconds = NearestVehiclesUpdateIntervalSeconds;
            clone.ForegroundStatusUpdateIntervalSeconds = ForegroundStatusUpdateIntervalSeconds;
            clone.ShowCreditCardCondition = ShowCreditCardCondition;
            clone.StatusToastShowTimeSeconds = StatusToastShowTimeSeconds;
            clone.DefaultNearestCarEstimatedArrivalTime = DefaultNearestCarEstimatedArrivalTime;
            clone.ConsiderAsFutureBookingSeconds = ConsiderAsFutureBookingSeconds;
            clone.ConsiderAsPastBookingSeconds = ConsiderAsPastBookingSeconds;
            // The ?. operator keeps a null string null; Clone returns object, so as string casts
            // it back.
            clone.MappingKey = MappingKey?.Clone() as string;
            clone.PlacesLookupKey = PlacesLookupKey?.Clone() as string;
            clone.PlacesLookupDistanceMetres = PlacesLookupDistanceMetres;
            clone.GnafLookupKey = GnafLookupKey?.Clone() as string;
            clone.MaxJourneyKms = MaxJourneyKms;
            clone.MaxJourneyMessage = MaxJourneyMessage?.Clone() as string;
            clone.PushNotificationEnabled = PushNotificationEnabled;
            clone.FilterNearestCarsByCarType = FilterNearestCarsByCarType;
            clone.StatusToastShowInterval = StatusToastShowInterval;
            return clone;
        }

        /// <summary>
        /// Overwrites all twenty values of this instance with those of appSettings. The write
        /// transaction is opened first because, when this object is stored, each setter writes to
        /// the realm. A null appSettings throws on the first read, before Commit.
        /// </summary>
        public void Update(DefaultAppSettings appSettings, Realm realm)
        {
            // Leaving the using block without reaching Commit, for example after an exception,
            // disposes the transaction uncommitted, so Realm discards the partial writes.
            using (var transaction = realm.BeginWrite())
            {
                // Values are read through appSettings' getters, so appSettings may be stored or
                // detached.
                MetresMovedFromPickupBeforePromptCancel = appSettings.MetresMovedFromPickupBeforePromptCancel;
                MetresMovedFromPickupBeforeAutoCancel = appSettings.MetresMovedFromPickupBeforeAutoCancel;
                MetresToShowOnApproach = appSettings.MetresToShowOnApproach;
                MeterMovedFromLastNearestVehiclesSearchBeforeUpdate = appSettings.MeterMovedFromLastNearestVehiclesSearchBeforeUpdate;
                NearestVehiclesUpdateIntervalSeconds = appSettings.NearestVehiclesUpdateIntervalSeconds;
                ForegroundStatusUpdateIntervalSeconds = appSettings.ForegroundStatusUpdateIntervalSeconds;
                ShowCreditCardCondition = appSettings.ShowCreditCardCondition;
                StatusToastShowTimeSeconds = appSettings.StatusToastShowTimeSeconds;
                DefaultNearestCarEstimatedArrivalTime = appSettings.DefaultNearestCarEstimatedArrivalTime;
                // Each assignment goes through this object's setter, which picks the realm or the
                // field based on IsManaged.
                ConsiderAsFutureBookingSeconds = appSettings.ConsiderAsFutureBookingSeconds;
                ConsiderAsPastBookingSeconds = appSettings.ConsiderAsPastBookingSeconds;
                // Strings follow the same pattern as in Clone: null stays null, and any other
                // value is cast back with as string and assigned.
                MappingKey = appSettings.MappingKey?.Clone() as string;
                PlacesLookupKey = appSettings.PlacesLookupKey?.Clone() as string;
                PlacesLookupDistanceMetres = appSettings.PlacesLookupDistanceMetres;
                GnafLookupKey = appSettings.GnafLookupKey?.Clone() as string;
                MaxJourneyKms = appSettings.MaxJourneyKms;
                MaxJourneyMessage = appSettings.MaxJourneyMessage?.Clone() as string;
                PushNotificationEnabled = appSettings.PushNotificationEnabled;
                FilterNearestCarsByCarType = appSettings.FilterNearestCarsByCarType;
                StatusToastShowInterval = appSettings.StatusToastShowInterval;
                // Commit is the last step, so on a stored instance all twenty writes land together
                // or not at all.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Answers IReflectableType with TypeInfoHelper's info for this class.
        /// </summary>
        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<DefaultAppSettings>();
        }
    }
}
