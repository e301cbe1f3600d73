/*
 * Holds the customer's record as Realm objects. CustomerDetails persists account flags, IDs and
 * settings. Its name, contact and OAuth detail fields are Realm-ignored, so they exist only in
 * memory and in JSON. Its CustomerDetailsMain property copies those fields into a new
 * CustomerDetailsMain, a separate Realm object that does persist them. Both classes keep the OAuth
 * provider as a stored int and convert it through an enum property on every get and set.
 */
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;
using System;

namespace NordeRo.GlobalBooker.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class CustomerDetails : Realms.RealmObject
    {
        [Realms.Ignored]
        public string FirstName { get; set; }
        [Realms.Ignored]
        public string LastName { get; set; }
        [Realms.Ignored]
        public string Email { get; set; }
        [Realms.Ignored]
        public string ContactNumber { get; set; }
        [Realms.Ignored]
        public bool IsOpenAuthCustomer { get; set; }
        [Realms.Ignored]
        public string OAuthProviderUserID { get; set; }

        /// <summary>
        /// Realm persists this int while JsonIgnore keeps it out of JSON, so a provider value read
        /// from JSON arrives only through the enum property's setter.
        /// </summary>
        [JsonIgnore]
        public int OAuthProviderInt { get; set; } = 0;

        [Realms.Ignored]
        public OAuthProviderType OAuthProviderType {
            // Casts the stored int directly, so an int with no matching enum member gives an
            // unnamed enum value rather than an error. The default, 0, maps to the enum's zero
            // value.
            get => (OAuthProviderType)OAuthProviderInt;
            set => OAuthProviderInt = (int)value;
        }

        [Realms.Ignored]
        [JsonProperty(PropertyName = "ContactISDCode")]
        public string ContactIsdCode { get; set; }

        [Realms.Ignored]
        [JsonProperty(PropertyName = "ContactISOCode")]
        public string ContactIsoCode { get; set; }

        public string CustomerID { get; set; } = null;

        public string CreditCardCustomerID { get; set; } = null;

        public CustomerSettings Settings { get; set; } = null;

        public bool DisplayQuickLocationDeletedMessage { get; set; } = false;

        public bool DisplayCarTypeDeletedMessage { get; set; } = false;

        public bool IsVerified { get; set; } = false;

        public bool IsActive { get; set; } = false;

        public bool ShowRoamingInformation { get; set; } = false;

        public bool IsDebugModeActive { get; set; } = false;

        [JsonProperty(PropertyName = "TAndCAccepted")]
        public bool TNCAccepted { get; set; } = false;

        /// <summary>
        /// Nullable, so null stays distinct from an explicit true or false.
        /// </summary>
        public bool? RevalidateAccount { get; set; } = null;

        public bool CashOnlyEnabled { get; set; } = false;
     
        /// <summary>
        /// Builds a new object on every read, so changes made to the result never reach this
        /// record's fields.
        /// </summary>
        [JsonIgnore]
        public CustomerDetailsMain CustomerDetailsMain => new CustomerDetailsMain
        {
            FirstName = FirstName?.Clone() as string,
            LastName = LastName?.Clone() as string,
            Email = Email?.Clone() as string,
            ContactNumber = ContactNumber?.Clone() as string,
            IsOpenAuthCustomer = IsOpenAuthCustomer,
            OAuthProviderUserID = OAuthProviderUserID?.Clone() as string,
            OAuthProviderType = OAuthProviderType,
            ContactIsdCode = ContactIsdCode?.Clone() as string,
            ContactIsoCode = ContactIsoCode?.Clone() as string
        };
    }

    [Realms.Preserve(AllMembers = true)]
    public class CustomerDetailsMain : Realms.RealmObject, ICloneable
    {
        public string FirstName { get; set; } = null;

        public string LastName { get; set; } = null;

        public string Email { get; set; } = null;

        public string ContactNumber { get; set; } = null;

        public bool IsOpenAuthCustomer { get; set; } = false;

        public string OAuthProviderUserID { get; set; } = null;

        /// <summary>
        /// The Realm-persisted form of the provider. The enum property below is what JSON reads and
        /// writes.
        /// </summary>
        [JsonIgnore]
        public int OAuthProviderTypeInt { get; set; } = 0;

        [Realms.Ignored]
        public OAuthProviderType OAuthProviderType
        {
            get => (OAuthProviderType)OAuthProviderTypeInt;
            set => OAuthProviderTypeInt = (int)value;
        }

        [JsonProperty(PropertyName = "ContactISDCode")]
        public string ContactIsdCode { get; set; } = null;

        [JsonProperty(PropertyName = "ContactISOCode")]
        public string ContactIsoCode { get; set; } = null;

        /// <summary>
        /// Copies each property declared in this class into a new CustomerDetailsMain that belongs
        /// to no Realm until it is added. The provider goes through the enum property, which sets
        /// the int.
        /// </summary>
        public object Clone()
        {
            return new CustomerDetailsMain
            {
                FirstName = FirstName?.Clone() as string,
                LastName = LastName?.Clone() as string,
                Email = Email?.Clone() as string,
                ContactNumber = ContactNumber?.Clone() as string,
                IsOpenAuthCustomer = IsOpenAuthCustomer,
                OAuthProviderUserID = OAuthProviderUserID?.Clone() as string,
                OAuthProviderType = OAuthProviderType,
                ContactIsdCode = ContactIsdCode?.Clone() as string,
                ContactIsoCode = ContactIsoCode?.Clone() as string
            };
        }
    }
}
