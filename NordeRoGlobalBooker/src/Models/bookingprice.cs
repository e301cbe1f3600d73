/*
 * Holds a booking's price as an optional amount, an optional estimate and a price type, either
 * persisted in Realm or used detached. Each property reads Realm storage when managed and the
 * private field otherwise. The type enum is stored through TypeInt. Clone and Update copy all
 * three values, and ResetFixedPrice clears the fixed part of the price.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve]
    public class BookingPrice : RealmObject, ICloneable
    {
        private float? amount;
        private float? estimate;
        private int typeInt;

        [Preserve]
        public float? Amount
        {
            get
            {
                if (IsManaged)
                    return GetNullableSingleValue("Amount");
                else
                    return amount;
            }
            set
            {
                if (!IsManaged)
                {
                    amount = value;
                    RaisePropertyChanged("Amount");
                }
                else
                    SetNullableSingleValue("Amount", value);
            }
        }


        [Preserve]
        public float? Estimate
        {
            get
            {
                if (IsManaged)
                    return GetNullableSingleValue("Estimate");
                else
                    return estimate;
            }
            set
            {
                if (!IsManaged)
                {
                    estimate = value;
                    RaisePropertyChanged("Estimate");
                }
                else
                    SetNullableSingleValue("Estimate", value);
            }
        }

        [JsonIgnore]
        [Preserve]
        public int TypeInt
        {
            get
            {
                if (IsManaged)
                    return (int)GetRealmIntegerValue<int>("TypeInt");
                else
                    return typeInt;
            }
            set
            {
                if (!IsManaged)
                {
                    typeInt = value;
                    RaisePropertyChanged("TypeInt");
                }
                else
                    SetRealmIntegerValue<int>("TypeInt", value);
            }
        }

        /// <summary>
        /// Reads and writes through TypeInt, so setting Type on a managed instance writes to Realm.
        /// </summary>
        public BookingPriceType Type
        {
            get => (BookingPriceType)TypeInt;
            set => TypeInt = (int)value;
        }

        public object Clone()
        {
            return new BookingPrice
            {
                Amount = Amount,
                Estimate = Estimate,
                Type = Type
            };
        }

        /// <summary>
        /// A null argument leaves the price unchanged. Otherwise every value is copied, and nulls
        /// in the source clear the matching values here.
        /// </summary>
        public void Update(BookingPrice bookingPrice)
        {
            if (bookingPrice == null)
                return;
            Amount = bookingPrice.Amount;
            Estimate = bookingPrice.Estimate;
            Type = bookingPrice.Type;
        }

        /// <summary>
        /// Clears Amount only when a price type is set, then sets the type to None. An Amount whose
        /// type is already None is kept. Example: a set type, Amount 12.5, Estimate 10 and
        /// resetEstimate false give type None, Amount null and Estimate 10.
        /// </summary>
        public void ResetFixedPrice(bool resetEstimate)
        {
            if (resetEstimate)
                Estimate = null;
            if (Type != BookingPriceType.None)
            {
                Type = BookingPriceType.None;
                Amount = null;
            }
        }

        #region PreserveRealm

        [Preserve]
        public BookingPrice()
        {
        }

        #endregion
    }
}
