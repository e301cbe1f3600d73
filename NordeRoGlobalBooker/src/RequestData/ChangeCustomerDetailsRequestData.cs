/*
 * Builds a request to change a customer's profile from a CustomerDetailsMain and a
 * CustomerSettings. The constructor reads each field through ?., so a null customerDetails still
 * gives a usable object whose strings are all null. Two properties carry JsonProperty names so
 * that their JSON names differ from the C# names.
 */
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ChangeCustomerDetailsRequestData
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string ContactNumber { get; set; }

        public bool IsOpenAuthCustomer { get; set; }

        public string OAuthProviderUserID { get; set; }

        public OAuthProviderType OAuthProviderType { get; set; }

        /// <summary>
        /// Newtonsoft writes and reads this as "ContactISDCode"; renaming the property leaves the
        /// JSON name as it is.
        /// </summary>
        [JsonProperty("ContactISDCode")]
        public string ContactIsdCode { get; set; }

        [JsonProperty("ContactISOCode")]
        public string ContactIsoCode { get; set; }

        public CustomerSettings Settings { get; set; }

        /// <summary>
        /// With customerDetails null and settings given, only Settings is set: strings stay null,
        /// IsOpenAuthCustomer is false and OAuthProviderType is the enum's zero value.
        /// </summary>
        public ChangeCustomerDetailsRequestData(CustomerDetailsMain customerDetails, CustomerSettings settings)
        {
            FirstName = customerDetails?.FirstName?.Clone() as string;
            LastName = customerDetails?.LastName?.Clone() as string;
            Email = customerDetails?.Email?.Clone() as string;
            ContactNumber = customerDetails?.ContactNumber?.Clone() as string;
            // The ?? gives a plain bool here, since ?. on a bool member yields bool?.
            IsOpenAuthCustomer = customerDetails?.IsOpenAuthCustomer ?? false;
            OAuthProviderUserID = customerDetails?.OAuthProviderUserID;
            OAuthProviderType = customerDetails?.OAuthProviderType ?? default(OAuthProviderType);
            ContactIsdCode = customerDetails?.ContactIsdCode;
            ContactIsoCode = customerDetails?.ContactIsoCode;
            Settings = settings?.Clone() as CustomerSettings;
        }
    }
}
