/*
 * Holds account, user and cost centre values and account options for changing a customer's account
 * details.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ChangeAccountDetailsRequestData
    {
        public string AccountNumber { get; set; }

        public string AccountPIN { get; set; }

        public string UserNumber { get; set; }

        public string UserPIN { get; set; }

        public string CostCentreID { get; set; }

        public string CostCentreName { get; set; }

        public bool OrderNumberRequired { get; set; }

        public bool AllowFreeFormCostCentre { get; set; }

        /// <summary>
        /// These two flags are nullable, so null is kept apart from an explicit false.
        /// </summary>
        public bool? ExternallyVerified { get; set; }

        public bool? RequiresCoPayment { get; set; }
    }
}
