/*
 * Stores a booking's notification and contact choices as seven nullable flags in a Realm object
 * that works detached or persisted. Each property reads and writes Realm storage when IsManaged is
 * true and the private field otherwise, and raises a property-changed event only on the detached
 * path. JSON uses the short keys set by JsonProperty. Renaming a property keeps the wire format,
 * but changing a key breaks it. New options start empty or seeded from customer settings. Clone
 * gives a detached copy, and Update copies another instance's seven flags onto this one.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve]
    public class BookingOptions : RealmObject, ICloneable
    {
        /// <summary>
        /// The flags are nullable so that "unset" stays distinct from false in both Realm and JSON.
        /// </summary>
        private bool? emailOnApproach;
        private bool? emailOnDelivery;
        private bool? emailOnPickup;
        private bool? messageOnApproach;
        private bool? callOnApproach;
        private bool? customerCallOut;
        private bool? emailBookingDetails;

        /// <summary>
        /// Newtonsoft uses this short key both when reading and when writing JSON.
        /// </summary>
        [Preserve, JsonProperty("EOA")]
        public bool? EmailOnApproach
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("EmailOnApproach");
                else
                    return emailOnApproach;
            }
            set
            {
                if (!IsManaged)
                {
                    emailOnApproach = value;
                    RaisePropertyChanged("EmailOnApproach");
                }
                else
                    SetNullableBooleanValue("EmailOnApproach", value);
            }
        }

        [Preserve, JsonProperty("EOD")]
        public bool? EmailOnDelivery
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("EmailOnDelivery");
                else
                    return emailOnDelivery;
            }
            set
            {
                if (!IsManaged)
                {
                    emailOnDelivery = value;
                    RaisePropertyChanged("EmailOnDelivery");
                }
                else
                    SetNullableBooleanValue("EmailOnDelivery", value);
            }
        }

        [Preserve, JsonProperty("EOP")]
        public bool? EmailOnPickup
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("EmailOnPickup");
                else
                    return emailOnPickup;
            }
            set
            {
                if (!IsManaged)
                {
                    emailOnPickup = value;
                    RaisePropertyChanged("EmailOnPickup");
                }
                else
                    SetNullableBooleanValue("EmailOnPickup", value);
            }
        }

        [Preserve, JsonProperty("MOA")]
        public bool? MessageOnApproach
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("MessageOnApproach");
                else
                    return messageOnApproach;
            }
            set
            {
                if (!IsManaged)
                {
                    messageOnApproach = value;
                    RaisePropertyChanged("MessageOnApproach");
                }
                else
                    SetNullableBooleanValue("MessageOnApproach", value);
            }
        }

        [Preserve, JsonProperty("COA")]
        public bool? CallOnApproach
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("CallOnApproach");
                else
                    return callOnApproach;
            }
            set
            {
                if (!IsManaged)
                {
                    callOnApproach = value;
                    RaisePropertyChanged("CallOnApproach");
                }
                else
                    SetNullableBooleanValue("CallOnApproach", value);
            }
        }

        [Preserve, JsonProperty("CCO")]
        public bool? CustomerCallOut
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("CustomerCallOut");
                else
                    return customerCallOut;
            }
            set
            {
                if (!IsManaged)
                {
                    customerCallOut = value;
                    RaisePropertyChanged("CustomerCallOut");
                }
                else
                    SetNullableBooleanValue("CustomerCallOut", value);
            }
        }

        [Preserve, JsonProperty("EBD")]
        public bool? EmailBookingDetails
        {
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("EmailBookingDetails");
                else
                    return emailBookingDetails;
            }
            set
            {
                if (!IsManaged)
                {
                    emailBookingDetails = value;
                    RaisePropertyChanged("EmailBookingDetails");
                }
                else
                    SetNullableBooleanValue("EmailBookingDetails", value);
            }
        }

        /// <summary>
        /// Realm needs this explicit parameterless constructor, because declaring the settings
        /// constructor removes the implicit one.
        /// </summary>
        [Preserve]
        public BookingOptions()
        {
        }

        /// <summary>
        /// Seeds only the two approach flags from customer settings, mapping SMSOnApproach onto
        /// MessageOnApproach, and leaves the other five null. The new object is unmanaged, so the
        /// setters write to the fields. A null settings argument throws.
        /// </summary>
        public BookingOptions(CustomerSettings settings)
        {
            EmailOnApproach = settings.EmailOnApproach;
            MessageOnApproach = settings.SMSOnApproach;
        }

        /// <summary>
        /// Nullable booleans are value types, so the new detached instance shares no state with
        /// this one.
        /// </summary>
        public object Clone()
        {
            return new BookingOptions
            {
                EmailOnApproach = EmailOnApproach,
                EmailOnDelivery = EmailOnDelivery,
                EmailOnPickup = EmailOnPickup,
                MessageOnApproach = MessageOnApproach,
                CallOnApproach = CallOnApproach,
                CustomerCallOut = CustomerCallOut,
                EmailBookingDetails = EmailBookingDetails
            };
        }

        /// <summary>
        /// A null argument leaves this instance untouched. Otherwise all seven flags are
        /// overwritten, so a null flag in the source clears the matching flag here. On a managed
        /// instance the setters write to Realm and need a write transaction.
        /// </summary>
        public void Update(BookingOptions bookingOptions)
        {
            if (bookingOptions == null)
                return;
            EmailOnApproach = bookingOptions.EmailOnApproach;
            EmailOnDelivery = bookingOptions.EmailOnDelivery;
            EmailOnPickup = bookingOptions.EmailOnPickup;
            MessageOnApproach = bookingOptions.MessageOnApproach;
            CallOnApproach = bookingOptions.CallOnApproach;
            CustomerCallOut = bookingOptions.CustomerCallOut;
            EmailBookingDetails = bookingOptions.EmailBookingDetails;
        }
    }
}
