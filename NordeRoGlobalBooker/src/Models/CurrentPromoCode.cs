/*
 * Promo code record that extends CustomerPromocode with a decimal amount and its ISO currency
 * symbol and code.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Models
{
    public class CurrentPromoCode : CustomerPromocode
    {
        public decimal Amount { get; set; }
        public string ISOCurrencySymbol { get; set; }
        public string ISOCurrencyCode { get; set; }
    }
}
