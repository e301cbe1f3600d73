/*
 * Describes one optional booking feature by its type and display order, with a localized label
 * taken from the Android app resources. Copies carry only the type and the order, and the label is
 * rebuilt from the type each time it is read.
 */
using System;
using Android.App;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    public class BookingFeature : ICloneable
    {
        public BookingFeatureType BookingFeatureType { get; set; }
        public string Description
        {
            get
            {
                // Looks up the string through Application.Context on every read, so the label
                // comes from the app's current resources. None and any type not listed here return
                // an empty string.
                switch (BookingFeatureType)
                {
                    case BookingFeatureType.None:
                        return "";
                    case BookingFeatureType.FareEstimate:
                        return Application.Context.Resources.GetString(Resource.String.estimate_fare);
                    case BookingFeatureType.Tips:
                        return Application.Context.Resources.GetString(Resource.String.tips);
                    case BookingFeatureType.CarType:
                        return Application.Context.Resources.GetString(Resource.String.car_type);
                    case BookingFeatureType.Remarks:
                        return Application.Context.Resources.GetString(Resource.String.help_driver);
                    case BookingFeatureType.PaymentMethod:
                        return Application.Context.Resources.GetString(Resource.String.payment_type);
                    case BookingFeatureType.Bid:
                        return Application.Context.Resources.GetString(Resource.String.bid);
                    case BookingFeatureType.PreferredService:
                        return Application.Context.Resources.GetString(Resource.String.preferred_service);
                    case BookingFeatureType.PromoCode:
                        return Application.Context.Resources.GetString(Resource.String.promocode);
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Display position of the feature; nothing in this class sorts or checks it.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Copies only BookingFeatureType and Order. Description is computed from the type, so the
        /// copy shows the same label without storing it.
        /// </summary>
        public object Clone()
        {
            BookingFeature feature = new BookingFeature()
            {
                BookingFeatureType = this.BookingFeatureType,
                Order = this.Order
            };
            return feature;
        }
    }
}
