/*
 * Holds a customer's default booking choices as a plain object that is not stored in Realm. Clone
 * produces an independent copy, and Update overwrites this instance from another one. Both methods
 * handle the same ten properties, cloning the strings and copying value types directly, so the two
 * methods must be changed together when a property is added.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
    public class CustomerBookingDefaults: ICloneable
    {
        public BookingPaymentMethod PaymentMethod { get; set; }
        public string FleetID { get; set; }
        public string CarTypeID { get; set; }
        public bool IsAccountAvailable { get; set; }
        public bool AllowFreeFormCostCentre { get; set; }
        public bool AllowFreeFormRemarks { get; set; }
        public bool OrderReferenceNumberRequired { get; set; }
        /// <summary>
        /// Nullable so that having no preferred driver stays distinct from any number; it is copied
        /// as is.
        /// </summary>
        public int? PreferredDriverNumber { get; set; }
        public string TipID { get; set; }
        public BookingFareType FareType { get; set; }
        /// <summary>
        /// Returns object as ICloneable requires, so callers must cast the result back to
        /// CustomerBookingDefaults.
        /// </summary>
        public object Clone()
        {
            var customerBookingDefaults = new CustomerBookingDefaults();
            customerBookingDefaults.PaymentMethod = PaymentMethod;
            customerBookingDefaults.FleetID = FleetID?.Clone() as string;
            customerBookingDefaults.CarTypeID = CarTypeID?.Clone() as string;
            customerBookingDefaults.IsAccountAvailable = IsAccountAvailable;
            customerBookingDefaults.AllowFreeFormCostCentre = AllowFreeFormCostCentre;
            customerBookingDefaults.AllowFreeFormRemarks = AllowFreeFormRemarks;
            customerBookingDefaults.OrderReferenceNumberRequired = OrderReferenceNumberRequired;
            customerBookingDefaults.PreferredDriverNumber = PreferredDriverNumber;
            customerBookingDefaults.TipID = TipID?.Clone() as string;
            customerBookingDefaults.FareType = FareType;
            return customerBookingDefaults;
        }
        /// <summary>
        /// A null argument throws on the first assignment, before any property has changed.
        /// </summary>
        public void Update(CustomerBookingDefaults bookingDefaults)
        {
            PaymentMethod = bookingDefaults.PaymentMethod;
            FleetID = bookingDefaults.FleetID?.Clone() as string;
            CarTypeID = bookingDefaults.CarTypeID?.Clone() as string;
            IsAccountAvailable = bookingDefaults.IsAccountAvailable;
            AllowFreeFormCostCentre = bookingDefaults.AllowFreeFormCostCentre;
            AllowFreeFormRemarks = bookingDefaults.AllowFreeFormRemarks;
            OrderReferenceNumberRequired = bookingDefaults.OrderReferenceNumberRequired;
            PreferredDriverNumber = bookingDefaults.PreferredDriverNumber;
            TipID = bookingDefaults.TipID?.Clone() as string;
            FareType = bookingDefaults.FareType;
        }
    }
}
