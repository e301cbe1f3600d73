/*
 * Extends the booking summary with payment, account, pricing, driver, options and linked-trip
 * data. It also adds computed values for display and for deciding whether a booking may be sent.
 * The JsonIgnore members stay out of JSON, and CoPaymentMethod is read and written under the key
 * PaymentMethod_CoPayment.
 */
using System;
using Newtonsoft.Json;
using NordeRo.GlobalBooker.Utils;

namespace NordeRo.GlobalBooker.Models
{
    public class BookingDetails : BookingSummary
    {
        public BookingPaymentMethod PaymentMethod { get; set; }

        public BookingAccount Account { get; set; }

        public AlternateAccount AlternateAccount { get; set; }

        public CreditCardRegistration Card { get; set; }

        public TipInfo Tip { get; set; }

        public bool IsPreferredService { get; set; }

        public string CurrencySymbol { get; set; }
        public string CurrencyCode { get; set; }

        public bool IsPreferredDriver { get; set; }

        public string RouteStaticMapUrl { get; set; }

        public bool CashOnlyEnabled { get; set; }

        public BookingOptions Options { get; set; }
        public string CallOnApproachNumber { get; set; }
        public string PromoCode { get; set; }
        public BookingPrice Price { get; set; }
        public Driver Driver { get; set; }
        public string PreferredDriverNumber { get; set; }
        public string FixedPriceQuoteReference { get; set; }

        public bool FixedPriceEnabled { get; set; }

        public BookingIdentifier ReturnTripBookingIdentifier { get; set; }
        public BookingIdentifier OriginalTripBookingIdentifier { get; set; }

        [JsonProperty("PaymentMethod_CoPayment")]
        public BookingPaymentMethod? CoPaymentMethod { get; set; }

        [JsonIgnore]
        public BookingDateType RequestedDateType { get; set; }

        [JsonIgnore]
        public bool PreferredServiceEnabled { get; set; }

        [JsonIgnore]
        public String PreferredServiceMessage { get; set; }

        [JsonIgnore]
        public string BookingDetailTimeDescription
        {
            get
            {
                // Requires Pickup, its Address and RequestedDateUTC to be set: a null Pickup or
                // Address throws, and so does reading .Value of a null RequestedDateUTC once a
                // time zone is found. Returns an empty string when no time zone is known for the
                // pickup point.
                TimeZoneInfo pickupTz = Utils.Utils.Instance.GetTimeZone(Pickup.Address.GEOLocation);
                if (pickupTz == null)
                    return "";
                else
                    return Utils.Utils.Instance.FriendlyLocalRequestedDateTime(pickupTz, RequestedDateUTC.Value);
            }
        }

        [JsonIgnore]
        public bool CanBook
        {
            get
            {
                // A missing pickup, address or location, or a location that fails IsValidLocation,
                // blocks booking before any service settings are looked up.
                if (Pickup?.Address?.GEOLocation?.IsValidLocation() != true)
                    return false;

                // The settings come from the home service when the pickup is in the home location,
                // otherwise from the roaming service. For example, a valid pickup in the home
                // location with BookingDestinationOptional false and no destination gives false,
                // and the same booking with the flag true gives true.
                var isHomeLocation = GlobalBookerModel.Instance.IsHomeLocation(Pickup?.Address?.GEOLocation);
                var serviceDetails = isHomeLocation ? GlobalBookerModel.Instance.HomeServiceDetails : GlobalBookerModel.Instance.RoamingServiceDetails;

                if (serviceDetails?.ServiceSettings?.BookingDestinationOptional == true)
                    return true;

                return Destination?.Address?.GEOLocation?.IsValidLocation() == true;
            }
        }
    }
}
