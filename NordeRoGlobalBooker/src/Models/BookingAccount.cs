/*
 * Holds a booking account's number and PIN, user number and PIN, cost-centre ID and name, and an
 * order number as a Realm object that can be copied. While the object is unmanaged, each property
 * reads and writes its private field and raises a change notification on set. Once the object is
 * managed by a Realm, each property goes through the Realm accessors instead. The constructors,
 * Clone and Update all copy values field by field through these properties, so a copy works the
 * same whether the target is managed or not.
 */
using System;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    public class BookingAccount : RealmObject, ICloneable
    {
        /// <summary>
        /// Backing field used only while the object is not managed by a Realm; once it is managed,
        /// the getter ignores this field and reads the stored value instead.
        /// </summary>
        string accountNumber;
        [Preserve]
        [WovenProperty]
        public string AccountNumber
        {
            get => IsManaged ? GetStringValue(nameof(AccountNumber)) : accountNumber;
            set
            {
                // The unmanaged path stores the value locally and notifies listeners, while the
                // managed path writes to the Realm, which Realm allows only inside a write
                // transaction.
                if (!IsManaged) { accountNumber = value; RaisePropertyChanged(nameof(AccountNumber)); }
                else { SetStringValue(nameof(AccountNumber), value); }
            }
        }

        string accountPin;
        [Preserve]
        [WovenProperty]
        public string AccountPIN
        {
            get => IsManaged ? GetStringValue(nameof(AccountPIN)) : accountPin;
            set
            {
                if (!IsManaged) { accountPin = value; RaisePropertyChanged(nameof(AccountPIN)); }
                else { SetStringValue(nameof(AccountPIN), value); }
            }
        }

        string userNumber;
        [Preserve]
        [WovenProperty]
        public string UserNumber
        {
            get => IsManaged ? GetStringValue(nameof(UserNumber)) : userNumber;
            set
            {
                if (!IsManaged) { userNumber = value; RaisePropertyChanged(nameof(UserNumber)); }
                else { SetStringValue(nameof(UserNumber), value); }
            }
        }

        string userPin;
        [Preserve]
        [WovenProperty]
        public string UserPIN
        {
            get => IsManaged ? GetStringValue(nameof(UserPIN)) : userPin;
            set
            {
                if (!IsManaged) { userPin = value; RaisePropertyChanged(nameof(UserPIN)); }
                else { SetStringValue(nameof(UserPIN), value); }
            }
        }

        string costCentreId;
        [Preserve]
        [WovenProperty]
        public string CostCentreID
        {
            get => IsManaged ? GetStringValue(nameof(CostCentreID)) : costCentreId;
            set
            {
                if (!IsManaged) { costCentreId = value; RaisePropertyChanged(nameof(CostCentreID)); }
                else { SetStringValue(nameof(CostCentreID), value); }
            }
        }

        string costCentreName;
        [Preserve]
        [WovenProperty]
        public string CostCentreName
        {
            get => IsManaged ? GetStringValue(nameof(CostCentreName)) : costCentreName;
            set
            {
                if (!IsManaged) { costCentreName = value; RaisePropertyChanged(nameof(CostCentreName)); }
                else { SetStringValue(nameof(CostCentreName), value); }
            }
        }


        string orderNumber;
        [Preserve]
        [WovenProperty]
        public string OrderNumber
        {
            get => IsManaged ? GetStringValue(nameof(OrderNumber)) : orderNumber;
            set
            {
                if (!IsManaged) { orderNumber = value; RaisePropertyChanged(nameof(OrderNumber)); }
                else { SetStringValue(nameof(OrderNumber), value); }
            }
        }

        [Preserve]
        public BookingAccount()
        {
        }

        /// <summary>
        /// Builds an unmanaged account from AccountDetails, and the ?. keeps a null source field
        /// null instead of throwing. OrderNumber is not assigned here, so it stays null until a
        /// setter or Update sets it.
        /// </summary>
        public BookingAccount(AccountDetails account)
        {
            AccountNumber = account.AccountNumber?.Clone() as string;
            AccountPIN = account.AccountPIN?.Clone() as string;
            UserNumber = account.UserNumber?.Clone() as string;
            UserPIN = account.UserPIN?.Clone() as string;
            CostCentreID = account.CostCentreID?.Clone() as string;
            CostCentreName = account.CostCentreName?.Clone() as string;
        }

        /// <summary>
        /// Returns a new, unmanaged BookingAccount holding all seven fields, so the copy can be
        /// edited without touching a stored instance.
        /// </summary>
        public object Clone() => new BookingAccount
        {
            AccountNumber = this.AccountNumber?.Clone() as string,
            AccountPIN = this.AccountPIN?.Clone() as string,
            UserNumber = this.UserNumber?.Clone() as string,
            UserPIN = this.UserPIN?.Clone() as string,
            CostCentreID = this.CostCentreID?.Clone() as string,
            CostCentreName = this.CostCentreName?.Clone() as string,
            OrderNumber = this.OrderNumber?.Clone() as string
        };

        /// <summary>
        /// Overwrites all seven fields from account, including with nulls, and a null account
        /// leaves this object unchanged. If this object is managed, call this inside a Realm write
        /// transaction.
        /// </summary>
        public void Update(BookingAccount account)
        {
            if (account == null)
                return;

            AccountNumber = account.AccountNumber?.Clone() as string;
            AccountPIN = account.AccountPIN?.Clone() as string;
            UserNumber = account.UserNumber?.Clone() as string;
            UserPIN = account.UserPIN?.Clone() as string;
            CostCentreID = account.CostCentreID?.Clone() as string;
            CostCentreName = account.CostCentreName?.Clone() as string;
            OrderNumber = account.OrderNumber?.Clone() as string;
        }
    }
}
