/*
 * Holds one booking location as a Realm object that works both detached and persisted: its
 * identifier, address type, location identifier, address and remark. Each property checks
 * IsManaged. Once the object lives in a Realm, reads and writes go through the Realm accessors;
 * otherwise they use the private fields and raise a property-changed event. The enum-typed
 * AddressType is not stored and keeps its value in the integer AddressTypeInt. Clone builds a new
 * detached copy, while Update overwrites this instance from another one, which on a managed
 * instance needs an open write transaction.
 */
using System;
using NordeRo.GlobalBooker.Extensions;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve]
    public class BookingLocation : RealmObject, ICloneable
    {
        /// <summary>
        /// These fields are used only while the object is unmanaged. After it is added to a Realm,
        /// the getters and setters ignore them and use the Realm accessors.
        /// </summary>
        private string identifier;
        private int addressTypeInt;
        private string locationIdentifier;
        private Address address;
        private NameIdentifierPair remark;

        [Preserve]
        public string Identifier
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("Identifier");
                else
                    return identifier;
            }
            set
            {
                if (!IsManaged)
                {
                    identifier = value;
                    RaisePropertyChanged("Identifier");
                }
                else
                    SetStringValue("Identifier", value);
            }
        }

        /// <summary>
        /// Stored integer form of AddressType. It is hidden from JSON, so the payload carries only
        /// the enum property.
        /// </summary>
        [JsonIgnore]
        [Preserve]
        public int AddressTypeInt
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("AddressTypeInt");
                else
                    return addressTypeInt;
            }
            set
            {
                if (!IsManaged)
                {
                    addressTypeInt = value;
                    RaisePropertyChanged("AddressTypeInt");
                }
                else
                    SetRealmIntegerValue<int>("AddressTypeInt", value);
            }
        }

        /// <summary>
        /// Not stored in Realm. It casts to and from AddressTypeInt, so an integer with no matching
        /// enum member still round-trips unchanged.
        /// </summary>
        [Ignored]
        public LocationAddressType AddressType
        {
            get => (LocationAddressType)AddressTypeInt;
            set => AddressTypeInt = (int)value;
        }

        [Preserve]
        public string LocationIdentifier
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("LocationIdentifier");
                else
                    return locationIdentifier;
            }
            set
            {
                if (!IsManaged)
                {
                    locationIdentifier = value;
                    RaisePropertyChanged("LocationIdentifier");
                }
                else
                    SetStringValue("LocationIdentifier", value);
            }
        }

        [Preserve]
        public Address Address
        {
            get
            {
                if (IsManaged)
                    return GetObjectValue<Address>("Address");
                else
                    return address;
            }
            set
            {
                if (!IsManaged)
                {
                    address = value;
                    RaisePropertyChanged("Address");
                }
                else
                    SetObjectValue("Address", value);
            }
        }

        [Preserve]
        public NameIdentifierPair Remark
        {
            get
            {
                if (IsManaged)
                    return GetObjectValue<NameIdentifierPair>("Remark");
                else
                    return remark;
            }
            set
            {
                if (!IsManaged)
                {
                    remark = value;
                    RaisePropertyChanged("Remark");
                }
                else
                    SetObjectValue("Remark", value);
            }
        }

        /// <summary>
        /// Returns a new unmanaged instance even when this one is managed, so the copy can be
        /// edited without a write transaction. String.Clone returns the same instance, so the
        /// strings keep their reference. Address and Remark are copied through their own Clone, and
        /// a null stays null.
        /// </summary>
        public object Clone()
        {
            BookingLocation clone = new BookingLocation();
            clone.Identifier = Identifier?.Clone() as string;
            clone.AddressType = AddressType;
            clone.LocationIdentifier = LocationIdentifier?.Clone() as string;
            clone.Address = Address?.Clone() as Address;
            clone.Remark = Remark?.Clone() as NameIdentifierPair;
            return clone;
        }

        /// <summary>
        /// Copies every value, nulls included, so a null Address in the source clears this one. The
        /// argument is not checked, so passing null throws a NullReferenceException.
        /// </summary>
        public void Update(BookingLocation bookingLocation)
        {
            Identifier = bookingLocation.Identifier?.Clone() as string;
            AddressType = bookingLocation.AddressType;
            LocationIdentifier = bookingLocation.LocationIdentifier?.Clone() as string;
            Address = bookingLocation.Address?.Clone() as Address;
            Remark = bookingLocation.Remark?.Clone() as NameIdentifierPair;
        }

        /// <summary>
        /// Parameterless constructor that Realm uses to create instances when it reads them back.
        /// </summary>
        [Preserve]
        public BookingLocation()
        {
        }
    }
}
