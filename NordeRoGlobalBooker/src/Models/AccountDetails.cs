/*
 * Holds one set of account and user credentials, cost-centre details and booking flags, with three
 * ways to copy them: a copy constructor, Clone for a new detached instance, and Update to
 * overwrite an existing instance in place. All three copy the same ten fields, so a new field must
 * be added to each of them or copies will silently drop it. Strings go through ?.Clone(), which
 * keeps null fields null; string.Clone returns the same immutable instance.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
    public class AccountDetails : ICloneable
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
        /// Nullable, so null stays distinct from false, and every copy path carries all three
        /// states across unchanged.
        /// </summary>
        public bool? ExternallyVerified { get; set; }
        public bool? RequiresCoPayment { get; set; }

        public AccountDetails()
        {
        }

        /// <summary>
        /// Gives the same result as Clone but as a typed constructor. A null argument throws on the
        /// first field read.
        /// </summary>
        public AccountDetails(AccountDetails account)
        {
            AccountNumber = account.AccountNumber?.Clone() as string;
            AccountPIN = account.AccountPIN?.Clone() as string;
            UserNumber = account.UserNumber?.Clone() as string;
            UserPIN = account.UserPIN?.Clone() as string;
            CostCentreID = account.CostCentreID?.Clone() as string;
            CostCentreName = account.CostCentreName?.Clone() as string;
            OrderNumberRequired = account.OrderNumberRequired;
            AllowFreeFormCostCentre = account.AllowFreeFormCostCentre;
            ExternallyVerified = account.ExternallyVerified;
            RequiresCoPayment = account.RequiresCoPayment;
        }

        /// <summary>
        /// Returns a new AccountDetails rather than this one, so changes to the copy leave the
        /// original as it was. Callers must cast back from object.
        /// </summary>
        public object Clone()
        {
            return new AccountDetails()
            {
                AccountNumber = AccountNumber?.Clone() as string,
                AccountPIN = AccountPIN?.Clone() as string,
                UserNumber = UserNumber?.Clone() as string,
                UserPIN = UserPIN?.Clone() as string,
                CostCentreID = CostCentreID?.Clone() as string,
                CostCentreName = CostCentreName?.Clone() as string,
                OrderNumberRequired = OrderNumberRequired,
                AllowFreeFormCostCentre = AllowFreeFormCostCentre,
                ExternallyVerified = ExternallyVerified,
                RequiresCoPayment = RequiresCoPayment
            };
        }

        /// <summary>
        /// Overwrites every field of this instance, including with nulls, so the source fully
        /// replaces current values. Existing references to this object see the new values.
        /// </summary>
        public void Update(AccountDetails account)
        {
            AccountNumber = account.AccountNumber?.Clone() as string;
            AccountPIN = account.AccountPIN?.Clone() as string;
            UserNumber = account.UserNumber?.Clone() as string;
            UserPIN = account.UserPIN?.Clone() as string;
            CostCentreID = account.CostCentreID?.Clone() as string;
            CostCentreName = account.CostCentreName?.Clone() as string;
            OrderNumberRequired = account.OrderNumberRequired;
            AllowFreeFormCostCentre = account.AllowFreeFormCostCentre;
            ExternallyVerified = account.ExternallyVerified;
            RequiresCoPayment = account.RequiresCoPayment;
        }
    }
}
