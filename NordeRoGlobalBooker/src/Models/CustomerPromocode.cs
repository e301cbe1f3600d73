/*
 * Describes one promo code read from JSON, with display helpers that choose a title and show the
 * expiry in the last location's time zone. Title, SubTitleTitle and LocalExpiryDate are left out
 * of JSON. The subtitle reads Android string resources, so it needs the application context.
 */
using System;
using Newtonsoft.Json;
using NordeRo.GlobalBooker.Utils;


namespace NordeRo.GlobalBooker.Models
{
    public class CustomerPromocode
    {
        public string Identifier { get; set; }

        public string PromotionCode { get; set; }

        public string Detail { get; set; }

        [Realms.Ignored]
        public DateTime? ExpiryDateUTC { get; set; }

        [JsonIgnore]
        public string Title
        {
            get
            {
                // A blank Identifier picks PromotionCode; otherwise Detail is used. If the chosen
                // field is blank, the result is an empty string and the other field is not tried.
                return string.IsNullOrWhiteSpace(Identifier) == true
                        ? string.IsNullOrWhiteSpace(PromotionCode) == true
                            ? string.Empty
                            : PromotionCode
                        : string.IsNullOrWhiteSpace(Detail) == true
                            ? string.Empty
                            : Detail;
            }
        }

        [JsonIgnore]
        public string SubTitleTitle
        {
            get
            {
                // Uses the expire label when the expiry falls today in the last location's time
                // zone, and expire_on otherwise. No expiry gives an empty string.
                return ExpiryDateUTC.HasValue
                        ? !Utils.Utils.Instance.IsToday(GlobalBookerModel.Instance.LastLocationTimeZone, ExpiryDateUTC.Value) ? Android.App.Application.Context.Resources.GetString(Resource.String.expire_on) + " " + LocalExpiryDate : Android.App.Application.Context.Resources.GetString(Resource.String.expire) + " " + LocalExpiryDate
                        : string.Empty;
            }
        }

        [JsonIgnore]
        public string LocalExpiryDate
        {
            get
            {
                return ExpiryDateUTC.HasValue
                        ? Utils.Utils.Instance.FriendlyLocalDateTime(GlobalBookerModel.Instance.LastLocationTimeZone, ExpiryDateUTC.Value)
                        : string.Empty;
            }
        }

        public bool IsValidForDate(DateTime date)
        {
            // Valid when there is no expiry or when the expiry is later than date, so an expiry
            // exactly equal to date counts as expired.
            return ExpiryDateUTC.HasValue && ExpiryDateUTC <= date ? false : true;
        }

        public override string ToString()
        {
            return PromotionCode;
        }
    }
}
