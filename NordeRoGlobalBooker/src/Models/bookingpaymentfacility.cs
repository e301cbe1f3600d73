/*
 * Persists a booking's payment method and its label in Realm, storing the enum as an integer.
 * PaymentFacilityInt is the stored form and is hidden from JSON. PaymentFacility is the JSON form
 * and is not stored, so both paths convert through the same integer. Clone returns a detached
 * copy.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve]
    public class BookingPaymentFacility : RealmObject, ICloneable
    {
        private int paymentFacilityInt;
        private string label;

        [JsonIgnore]
        [Preserve]
        public int PaymentFacilityInt
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("PaymentFacilityInt");
                else
                    return paymentFacilityInt;
            }
            set
            {
                if (!IsManaged)
                {
                    paymentFacilityInt = value;
                    RaisePropertyChanged("PaymentFacilityInt");
                }
                else
                    SetRealmIntegerValue<int>("PaymentFacilityInt", value);
            }
        }

        /// <summary>
        /// Casts to and from PaymentFacilityInt, so an integer with no matching
        /// BookingPaymentMethod member still round-trips unchanged.
        /// </summary>
        [JsonProperty("PaymentFacility")]
        [Ignored]
        public BookingPaymentMethod PaymentFacility
        {
            get => (BookingPaymentMethod)PaymentFacilityInt;
            set => PaymentFacilityInt = (int)value;
        }

        [Preserve]
        public string Label
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("Label");
                else
                    return label;
            }
            set
            {
                if (!IsManaged)
                {
                    label = value;
                    RaisePropertyChanged("Label");
                }
                else
                    SetStringValue("Label", value);
            }
        }

        /// <summary>
        /// Copies the stored integer directly rather than going through the enum. The label string
        /// keeps the same reference.
        /// </summary>
        public object Clone()
        {
            return new BookingPaymentFacility
            {
                PaymentFacilityInt = PaymentFacilityInt,
                Label = Label?.Clone() as string
            } as object;
        }

        [Preserve]
        public BookingPaymentFacility()
        {
        }
    }
}
