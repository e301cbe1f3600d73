/*
 * Holds four on/off notification preferences as a Realm object that can be used either detached or
 * stored. While the object is unmanaged, each property reads and writes a private backing field.
 * Once IsManaged is true, each property switches to the realm's stored value, looked up by a
 * property-name string. The nested RealmHelper creates instances and, in CopyToRealm, pushes the
 * backing-field values through the properties so they land in storage. Clone produces a detached
 * copy of the current values, whichever mode the source is in.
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
    public class CustomerSettings : RealmObject, ICloneable, IReflectableType
    {
        /// <summary>
        /// Backing fields are read only while the object is unmanaged; once it is stored, the
        /// properties bypass them.
        /// </summary>
        private bool emailOnApproach;
        private bool sMSOnApproach;
        private bool soundOnAccept;
        private bool soundOnApproach;

        /// <summary>
        /// Helper tied to this class by the Woven attribute; the realm uses it to construct
        /// instances, copy field values in and ask for a primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new CustomerSettings();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (CustomerSettings)instance;
                // Each block routes a field back through its property. Only when IsManaged is true
                // does this move data, since the setter then writes into the realm. With
                // skipDefaults true, a false field is skipped: soundOnAccept false leaves the
                // stored SoundOnAccept untouched, while true is written.
                if (!skipDefaults || typedInstance.emailOnApproach != default(bool))
                {
                    typedInstance.EmailOnApproach = typedInstance.emailOnApproach;
                }

                if (!skipDefaults || typedInstance.sMSOnApproach != default(bool))
                {
                    typedInstance.SMSOnApproach = typedInstance.sMSOnApproach;
                }

                if (!skipDefaults || typedInstance.soundOnAccept != default(bool))
                {
                    typedInstance.SoundOnAccept = typedInstance.soundOnAccept;
                }

                if (!skipDefaults || typedInstance.soundOnApproach != default(bool))
                {
                    typedInstance.SoundOnApproach = typedInstance.soundOnApproach;
                }
            }

            /// <summary>
            /// Reports no primary key for any instance: value is null and the result is false.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }
        }

        [Preserve]
        public CustomerSettings()
        {
        }

        [Preserve]
        [WovenProperty]
        public bool EmailOnApproach
        {
            // Managed reads go to the realm by the name string, which must match the stored
            // property name; unmanaged reads return the field.
            get
            {
                if (IsManaged)
                    return GetBooleanValue("EmailOnApproach");
                return this.emailOnApproach;
            }

            set
            {
                // Only the unmanaged branch raises PropertyChanged here; a managed write is handed
                // to SetBooleanValue.
                if (IsManaged)
                    SetBooleanValue("EmailOnApproach", value);
                else
                {
                    this.emailOnApproach = value;
                    RaisePropertyChanged("EmailOnApproach");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool SMSOnApproach
        {
            get
            {
                if (IsManaged)
                    return GetBooleanValue("SMSOnApproach");
                return this.sMSOnApproach;
            }

            set
            {
                if (IsManaged)
                    SetBooleanValue("SMSOnApproach", value);
                else
                {
                    this.sMSOnApproach = value;
                    RaisePropertyChanged("SMSOnApproach");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool SoundOnAccept
        {
            get
            {
                if (IsManaged)
                    return GetBooleanValue("SoundOnAccept");
                return this.soundOnAccept;
            }

            set
            {
                if (IsManaged)
                    SetBooleanValue("SoundOnAccept", value);
                else
                {
                    this.soundOnAccept = value;
                    RaisePropertyChanged("SoundOnAccept");
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool SoundOnApproach
        {
            get
            {
                if (IsManaged)
                    return GetBooleanValue("SoundOnApproach");
                return this.soundOnApproach;
            }

            set
            {
                if (IsManaged)
                    SetBooleanValue("SoundOnApproach", value);
                else
                {
                    this.soundOnApproach = value;
                    RaisePropertyChanged("SoundOnApproach");
                }
            }
        }

        /// <summary>
        /// Reads through the getters, so a stored source yields its stored values; the result is a
        /// new unmanaged instance whose setters fill its fields.
        /// </summary>
        public object Clone()
        {
            return new CustomerSettings
            {
                EmailOnApproach = EmailOnApproach,
                SMSOnApproach = SMSOnApproach,
                SoundOnAccept = SoundOnAccept,
                SoundOnApproach = SoundOnApproach
            };
        }

        /// <summary>
        /// Satisfies IReflectableType by returning what TypeInfoHelper gives for this class.
        /// </summary>
        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<CustomerSettings>();
        }
    }
}
