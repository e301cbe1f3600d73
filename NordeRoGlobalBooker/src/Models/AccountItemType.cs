/*
 * Kinds of account detail: account and user numbers, their PINs, and a cost centre.
 */
namespace NordeRo.GlobalBooker.Models
{
    public enum AccountItemType
    {
        AccountNumber,
        AccountPin,
        UserNumber,
        UserPin,
        CostCentre
    }
}
