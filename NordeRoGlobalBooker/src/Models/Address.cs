/*
 * Holds one address as Realm-stored text parts plus a geolocation, and derives display text from
 * them. AddressLine1 picks the headline and AddressLine2 picks the remaining detail so that it
 * avoids repeating the headline. HomeScreenAddress, InfoWindowAddress and HistoryAddress join the
 * two lines with different separators. PlaceIDEx joins the text parts into one key. Clone makes a
 * new copy, and Update copies another address's values into this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve(AllMembers = true)]
    public class Address : RealmObject, ICloneable
    {
        [Preserve]
        public string HouseName { get; set; }

        [Preserve]
        public string Number { get; set; }

        [Preserve]
        public string Unit { get; set; }

        [Preserve]
        public string Place { get; set; }

        [Preserve]
        public string StreetName { get; set; }

        [Preserve]
        public string Locality2 { get; set; }

        [Preserve]
        public string Locality1 { get; set; }

        [Preserve]
        public string AdminLevel2 { get; set; }

        [Preserve]
        public string AdminLevel1 { get; set; }

        [Preserve]
        public string Country { get; set; }

        [Preserve]
        public string PostCode { get; set; }

        [Preserve]
        public string FullTextAddress { get; set; }

        /// <summary>
        /// Because Realm ignores this list, it is neither stored nor read back with the object; it
        /// lives only in memory and is carried over by Clone and Update.
        /// </summary>
        [Ignored]
        public IList<DataField> DataFields { get; set; }

        [Preserve]
        public GEOLocation GEOLocation { get; set; }

        [Preserve]
        public bool IsAirport { get; set; }

        [Ignored]
        [JsonIgnore]
        public string AddressLine1
        {
            // Uses the place name if there is one, otherwise the built street address, otherwise
            // Locality1. For example, with no place, Unit "3", Number "12" and StreetName "High
            // St", the result is "3/12 High St".
            get
            {
                if (!string.IsNullOrWhiteSpace(Place))
                    return Place;
                var streetAddress = StreetAddress;
                if (!string.IsNullOrWhiteSpace(streetAddress))
                    return streetAddress;
                return Locality1;
            }
        }

        [Ignored]
        [JsonIgnore]
        public string AddressLine2
        {
            get
            {
                // With a place name, this is the full text with every occurrence of the place
                // removed, or the whole full text (possibly null) when it does not contain the
                // place. Without a place name, it is the region, with Locality1 put before it only
                // when a street address exists, since AddressLine1 already shows Locality1 when
                // there is no street address. AdminLevel2 stands in whenever AdminLevel1 is blank.
                var addressLine2 = !string.IsNullOrWhiteSpace(Place)
                                       ? FullTextAddress?.Contains(Place) != true ? FullTextAddress : FullTextAddress.Replace(Place, "")
                                       : string.IsNullOrWhiteSpace(StreetAddress)
                                           ? string.IsNullOrWhiteSpace(AdminLevel1)
                                                 ? AdminLevel2
                                                 : AdminLevel1
                                           : string.IsNullOrWhiteSpace(AdminLevel1)
                                                 ? Locality1 + " " + AdminLevel2
                                                 : Locality1 + " " + AdminLevel1;
                // Removing the place often leaves a leading separator. For example, Place "Central
                // Station" in "Central Station, 1 Main Rd" leaves ", 1 Main Rd", which this step
                // turns into "1 Main Rd".
                if (addressLine2?.Trim().StartsWith(",") == true)
                    addressLine2 = addressLine2.Substring(Math.Min(addressLine2.IndexOf(',') + 1, addressLine2.Length)).Trim();
                return addressLine2;
            }
        }

        /// <summary>
        /// Joins both lines with a newline only when both have text; otherwise plain concatenation
        /// gives whichever line is present, since null adds nothing.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string HomeScreenAddress => !string.IsNullOrWhiteSpace(AddressLine1) && !string.IsNullOrWhiteSpace(AddressLine2)
                                               ? AddressLine1 + "\n" + AddressLine2
                                               : AddressLine1 + AddressLine2;

        [Ignored]
        [JsonIgnore]
        public string InfoWindowAddress => !string.IsNullOrWhiteSpace(AddressLine1) && !string.IsNullOrWhiteSpace(AddressLine2)
                                               ? AddressLine1 + ", " + AddressLine2
                                               : AddressLine1 + AddressLine2;

        /// <summary>
        /// Unlike the two joins above, this always inserts the space, even when a line is blank.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string HistoryAddress => AddressLine1 + " " + AddressLine2;

        [Ignored]
        [JsonIgnore]
        public string StreetAddress
        {
            get
            {
                // With Number and StreetName both null and no house name or unit, this yields a
                // single space, which AddressLine1 treats as blank.
                if (string.IsNullOrWhiteSpace(HouseName))
                {
                    if (string.IsNullOrWhiteSpace(Unit))
                        return Number + " " + StreetName;
                    return Unit + "/" + Number + " " + StreetName;
                }
                if (string.IsNullOrWhiteSpace(Unit))
                    return HouseName + ", " + Number + " " + StreetName;
                return HouseName + ", " + Unit + "/" + Number + " " + StreetName;
            }
        }

        /// <summary>
        /// Joins twelve text parts with underscores in a fixed order, writing blanks as empty, so
        /// equal texts give equal keys. The geolocation and IsAirport play no part in the key.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string PlaceIDEx => (string.IsNullOrWhiteSpace(Place) ? "" : Place) + "_" + (string.IsNullOrWhiteSpace(Unit) ? "" : Unit) + "_" + (string.IsNullOrWhiteSpace(Number) ? "" : Number) + "_" + (string.IsNullOrWhiteSpace(StreetName) ? "" : StreetName) + "_" + (string.IsNullOrWhiteSpace(PostCode) ? "" : PostCode) + "_" + (string.IsNullOrWhiteSpace(HouseName) ? "" : HouseName) + "_" + (string.IsNullOrWhiteSpace(Locality1) ? "" : Locality1) + "_" + (string.IsNullOrWhiteSpace(Locality2) ? "" : Locality2) + "_" + (string.IsNullOrWhiteSpace(AdminLevel1) ? "" : AdminLevel1) + "_" + (string.IsNullOrWhiteSpace(AdminLevel2) ? "" : AdminLevel2) + "_" + (string.IsNullOrWhiteSpace(Country) ? "" : Country) + "_" + (string.IsNullOrWhiteSpace(FullTextAddress) ? "" : FullTextAddress);

        /// <summary>
        /// Builds a new Address that is not added to any Realm. DataFields entries that are null,
        /// or whose Clone is not a DataField, become null entries.
        /// </summary>
        public object Clone()
        {
            return new Address
            {
                HouseName = HouseName?.Clone() as string,
                Number = Number?.Clone() as string,
                Unit = Unit?.Clone() as string,
                Place = Place?.Clone() as string,
                StreetName = StreetName?.Clone() as string,
                Locality2 = Locality2?.Clone() as string,
                Locality1 = Locality1?.Clone() as string,
                AdminLevel2 = AdminLevel2?.Clone() as string,
                AdminLevel1 = AdminLevel1?.Clone() as string,
                Country = Country?.Clone() as string,
                PostCode = PostCode?.Clone() as string,
                FullTextAddress = FullTextAddress?.Clone() as string,
                GEOLocation = GEOLocation?.Clone() as GEOLocation,
                IsAirport = IsAirport,
                DataFields = DataFields?.Select(dataField => dataField?.Clone() as DataField)
                                        ?.ToList()
            };
        }


        /// <summary>
        /// Overwrites every field, including with nulls from the source, while a null argument
        /// leaves this object unchanged. If this object is managed by a Realm, the call must run
        /// inside a write transaction.
        /// </summary>
        public void Update(Address address)
        {
            if (address == null)
                return;

            HouseName = address.HouseName?.Clone() as string;
            Number = address.Number?.Clone() as string;
            Unit = address.Unit?.Clone() as string;
            Place = address.Place?.Clone() as string;
            StreetName = address.StreetName?.Clone() as string;
            Locality2 = address.Locality2?.Clone() as string;
            Locality1 = address.Locality1?.Clone() as string;
            AdminLevel2 = address.AdminLevel2?.Clone() as string;
            AdminLevel1 = address.AdminLevel1?.Clone() as string;
            Country = address.Country?.Clone() as string;
            PostCode = address.PostCode?.Clone() as string;
            FullTextAddress = address.FullTextAddress?.Clone() as string;
            GEOLocation = address.GEOLocation?.Clone() as GEOLocation;
            IsAirport = address.IsAirport;
            DataFields = address.DataFields?.Select(dataField => dataField?.Clone() as DataField)
                                ?.ToList();
        }
    }
}
