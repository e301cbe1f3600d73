/*
 * Keeps a Realm-persisted copy of a customer's account details. The constructor builds it from a
 * CustomerDetails object, and Update copies the same fields inside a write transaction. Strings
 * and settings are cloned before they are stored. The OAuth provider enum is persisted as an int
 * behind an ignored enum wrapper. CustomerDetailsMain projects a subset of the fields back out as
 * a detached object.
 */
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    public class Customer : RealmObject
    {
        [Preserve]
        public Customer()
        {
        }

        /// <summary>
        /// A null details object leaves every property at its default, including the CustomerID
        /// primary key.
        /// </summary>
        public Customer(CustomerDetails customerDetails)
        {
            if (customerDetails != null)
            {
                CustomerID = customerDetails.CustomerID?.Clone() as string;
                FirstName = customerDetails.FirstName?.Clone() as string;
                LastName = customerDetails.LastName?.Clone() as string;
                Email = customerDetails.Email?.Clone() as string;
                ContactNumber = customerDetails.ContactNumber?.Clone() as string;
                IsOpenAuthCustomer = customerDetails.IsOpenAuthCustomer;
                // OAuth fields are copied only for OAuth customers; otherwise the provider ID
                // stays null and the provider int stays 0.
                if (IsOpenAuthCustomer)
                {
                    OAuthProviderUserID = customerDetails.OAuthProviderUserID?.Clone() as string;
                    OAuthProviderType = customerDetails.OAuthProviderType;
                }
                ContactIsdCode = customerDetails.ContactIsdCode?.Clone() as string;
                ContactIsoCode = customerDetails.ContactIsoCode?.Clone() as string;
                CreditCardCustomerID = customerDetails.CreditCardCustomerID?.Clone() as string;
                Settings = customerDetails.Settings?.Clone() as CustomerSettings;
                DisplayQuickLocationDeletedMessage = customerDetails.DisplayQuickLocationDeletedMessage;
                DisplayCarTypeDeletedMessage = customerDetails.DisplayCarTypeDeletedMessage;
                IsVerified = customerDetails.IsVerified;
                IsActive = customerDetails.IsActive;
                ShowRoamingInformation = customerDetails.ShowRoamingInformation;
                IsDebugModeActive = customerDetails.IsDebugModeActive;
                // The incoming TNCAccepted value is stored under the name
                // TermsAndConditionsAccepted.
                TermsAndConditionsAccepted = customerDetails.TNCAccepted;
                RevalidateAccount = customerDetails.RevalidateAccount;
                // CashOnlyEnabled is taken from the details when a new object is built.
                CashOnlyEnabled = customerDetails.CashOnlyEnabled;
            }
        }

        /// <summary>
        /// CustomerID is not reassigned here, so the primary key of the stored object stays as it
        /// was first built.
        /// </summary>
        public void Update(CustomerDetails customerDetails, Realm realm)
        {
            using (var t = realm.BeginWrite())
            {
                FirstName = customerDetails.FirstName?.Clone() as string;
                LastName = customerDetails.LastName?.Clone() as string;
                Email = customerDetails.Email?.Clone() as string;
                ContactNumber = customerDetails.ContactNumber?.Clone() as string;
                IsOpenAuthCustomer = customerDetails.IsOpenAuthCustomer;
                // When the customer is no longer an OAuth customer, the OAuth ID and provider
                // stored earlier are kept rather than cleared.
                if (IsOpenAuthCustomer)
                {
                    OAuthProviderUserID = customerDetails.OAuthProviderUserID?.Clone() as string;
                    OAuthProviderType = customerDetails.OAuthProviderType;
                }
                ContactIsdCode = customerDetails.ContactIsdCode?.Clone() as string;
                ContactIsoCode = customerDetails.ContactIsoCode?.Clone() as string;
                CreditCardCustomerID = customerDetails.CreditCardCustomerID?.Clone() as string;
                Settings = customerDetails.Settings?.Clone() as CustomerSettings;
                DisplayQuickLocationDeletedMessage = customerDetails.DisplayQuickLocationDeletedMessage;
                DisplayCarTypeDeletedMessage = customerDetails.DisplayCarTypeDeletedMessage;
                IsVerified = customerDetails.IsVerified;
                IsActive = customerDetails.IsActive;
                ShowRoamingInformation = customerDetails.ShowRoamingInformation;
                IsDebugModeActive = customerDetails.IsDebugModeActive;
                TermsAndConditionsAccepted = customerDetails.TNCAccepted;
                RevalidateAccount = customerDetails.RevalidateAccount;
                // The stored CashOnlyEnabled value is taken from the details.
                CashOnlyEnabled = customerDetails.CashOnlyEnabled;
                // If any assignment throws before this point, disposing the uncommitted
                // transaction discards every change made in the block.
                t.Commit();
            }
        }

        /// <summary>
        /// Every read builds a new detached object with cloned strings, so editing it never changes
        /// the stored customer. The OAuth fields are included whatever the value of
        /// IsOpenAuthCustomer.
        /// </summary>
        [Ignored]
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

        /// <summary>
        /// The primary key that identifies this customer's Realm object.
        /// </summary>
        [Preserve]
        [PrimaryKey]
        public string CustomerID { get; set; }

        [Preserve]
        public string FirstName { get; set; }

        [Preserve]
        public string LastName { get; set; }

        [Preserve]
        public string Email { get; set; }

        [Preserve]
        public string ContactNumber { get; set; }

        [Preserve]
        public bool IsOpenAuthCustomer { get; set; }

        [Preserve]
        public string OAuthProviderUserID { get; set; }

        /// <summary>
        /// This is the persisted backing value of the provider enum; JsonIgnore keeps the raw int
        /// out of JSON, where the enum property appears instead.
        /// </summary>
        [JsonIgnore]
        [Preserve]
        public int OAuthProviderInt { get; set; }

        /// <summary>
        /// Casts in both directions without validation, so an int with no named member round-trips
        /// as an unnamed enum value.
        /// </summary>
        [Ignored]
        public OAuthProviderType OAuthProviderType { get => (OAuthProviderType)OAuthProviderInt; set => OAuthProviderInt = (int)value; }

        [Preserve]
        public string ContactIsdCode { get; set; }

        [Preserve]
        public string ContactIsoCode { get; set; }

        [Preserve]
        public string CreditCardCustomerID { get; set; }

        /// <summary>
        /// Always assigned from a clone, so this object never shares its settings instance with the
        /// incoming details.
        /// </summary>
        [Preserve]
        public CustomerSettings Settings { get; set; }

        [Preserve]
        public bool DisplayQuickLocationDeletedMessage { get; set; }

        [Preserve]
        public bool DisplayCarTypeDeletedMessage { get; set; }

        [Preserve]
        public bool IsVerified { get; set; }

        [Preserve]
        public bool IsActive { get; set; }

        [Preserve]
        public bool ShowRoamingInformation { get; set; }

        [Preserve]
        public bool IsDebugModeActive { get; set; }

        [Preserve]
        public bool TermsAndConditionsAccepted { get; set; }

        /// <summary>
        /// Being nullable, this can record a missing value separately from false.
        /// </summary>
        [Preserve]
        public bool? RevalidateAccount { get; set; }

        [Preserve]
        public bool CashOnlyEnabled { get; set; }
    }
}
