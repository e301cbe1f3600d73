/*
 * Reports which values an account needs, such as PIN, user number, cost centre and order number,
 * and reports its state. The state covers active, suspended, user active and user suspended flags
 * and whether advanced accounts are enabled. The cost centre and fixed-run lists give name and
 * identifier pairs to choose from.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetAccountRequiredDetailsResponseData
    {

        public string AccountNumber { get; set; }

        public bool AccountPinRequired { get; set; }

        public bool UserNumberRequired { get; set; }

        public bool UserPinRequired { get; set; }

        public bool CostCentreRequired { get; set; }

        public bool AllowFreeFormCostCentre { get; set; }

        public bool OrderNumberRequired { get; set; }

        public bool Active { get; set; }

        public bool Suspended { get; set; }

        public bool UserActive { get; set; }

        public bool UserSuspended { get; set; }

        public bool IsAdvancedAccountsEnabled { get; set; }

        /// <summary>
        /// These two are nullable, so null is kept apart from false, as in
        /// ChangeAccountDetailsRequestData.
        /// </summary>
        public bool? ExternallyVerified { get; set; }

        public bool? RequiresCoPayment { get; set; }

        public List<NameIdentifierPair> CostCentres { get; set; }

        public List<NameIdentifierPair> FixedRuns { get; set; }
    }

}
