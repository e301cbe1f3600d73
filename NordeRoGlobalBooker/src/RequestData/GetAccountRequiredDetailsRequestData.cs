/*
 * Sends the same account and user numbers and PINs as AuthenticateAccountRequestData through its
 * constructor, so account must not be null.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class GetAccountRequiredDetailsRequestData : AuthenticateAccountRequestData
    {
        public GetAccountRequiredDetailsRequestData(AccountDetails account) : base(account)
        {
 
        }
    }
}
