/*
 * Stores a booking's fare total, cancellation fee and payment method as a Realm object that can be
 * copied or overwritten. The payment method is persisted as the int property PaymentMethodInt. It
 * is exposed as the BookingPaymentMethod enum through a plain cast wrapper, which JSON serializes
 * in place of the int.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    public class BookingFare : RealmObject, ICloneable
    {
        float total;
        [Preserve]
        [WovenProperty]
        public float Total
        {
            get => IsManaged ? GetSingleValue(nameof(Total)) : total;
            set
            {
                if (!IsManaged) { total = value; RaisePropertyChanged(nameof(Total)); }
                else { SetSingleValue(nameof(Total), value); }
            }
        }

        float cancellationFee;
        [Preserve]
        [WovenProperty]
        public float CancellationFee
        {
            get => IsManaged ? GetSingleValue(nameof(CancellationFee)) : cancellationFee;
            set
            {
                if (!IsManaged) { cancellationFee = value; RaisePropertyChanged(nameof(CancellationFee)); }
                else { SetSingleValue(nameof(CancellationFee), value); }
            }
        }

        /// <summary>
        /// Backing field for the unmanaged case only, just like total and cancellationFee; once
        /// managed, reads and writes go through the Realm integer accessors.
        /// </summary>
        int paymentMethodInt;
        [JsonIgnore]
        [Preserve]
        [WovenProperty]
        public int PaymentMethodInt
        {
            get => IsManaged ? (int)GetRealmIntegerValue<int>(nameof(PaymentMethodInt)) : paymentMethodInt;
            set
            {
                if (!IsManaged) { paymentMethodInt = value; RaisePropertyChanged(nameof(PaymentMethodInt)); }
                else { SetRealmIntegerValue<int>(nameof(PaymentMethodInt), value); }
            }
        }

        public BookingPaymentMethod PaymentMethod
        {
            // The cast does not check the value, so an int with no named enum member comes back as
            // an unnamed BookingPaymentMethod value, for example 99 stays 99.
            get => (BookingPaymentMethod)PaymentMethodInt;
            set => PaymentMethodInt = (int)value;
        }

        public object Clone() => new BookingFare
        {
            Total = this.Total,
            CancellationFee = this.CancellationFee,
            PaymentMethod = this.PaymentMethod
        };

        /// <summary>
        /// bookingFare must not be null, since there is no null check here. When this object is
        /// managed, call it inside a Realm write transaction.
        /// </summary>
        public void Update(BookingFare bookingFare)
        {
            this.Total = bookingFare.Total;
            this.CancellationFee = bookingFare.CancellationFee;
            this.PaymentMethod = bookingFare.PaymentMethod;
        }

        [Preserve]
        public BookingFare()
        {
        }
    }
}
