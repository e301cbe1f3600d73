/*
 * Holds a fare estimate: amounts with and without tolls, currency, fixed price values and a min
 * and max range. ToString builds one display string from the larger rounded toll amount and the
 * currency symbol. The fixed price, range and currency code fields are not used by it.
 */
using System;
using System.Linq;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class ServiceEstimateResponseData
    {

        public decimal IncTolls { get; set; }

        public decimal ExcTolls { get; set; }

        public string CurrencySymbol { get; set; }

        public string CurrencyCode { get; set; }

        public bool FixedPriceEnabled { get; set; }

        public string FixedPriceQuoteReference { get; set; }

        public decimal FixedPrice { get; set; }

        public decimal FareEstimateMin { get; set; }
        
        public decimal FareEstimateMax { get; set; }

        /// <summary>
        /// Example: IncTolls 12.5 and ExcTolls 10.2 round to 12 and 10, giving "$ 12" when
        /// CurrencySymbol is "$".
        /// </summary>
        public override string ToString()
        {
            var fareInc = (double) 0;
            var fareExc = (double) 0;

            // Amounts of zero or less stay 0; Math.Round uses banker's rounding, so 12.5 gives 12
            // and 13.5 gives 14.
            if (IncTolls > 0)
                fareInc = Math.Round((double) IncTolls, 0);

            if (ExcTolls > 0)
                fareExc = Math.Round((double) ExcTolls, 0);

            // Takes the larger of the two, so a missing or negative amount falls back to the
            // other.
            var fare = (long) Math.Max(fareInc, fareExc);

            // Both amounts under 0.5, zero or negative round to 0 and give an empty string rather
            // than a zero fare.
            if (fare <= 0)
                return string.Empty;

            return string.Format("{0} {1}", this.CurrencySymbol, fare);
        }
    }
}
