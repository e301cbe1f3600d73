/*
 * Returns the registered cards after an update, plus a Message.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class UpdateCreditCardResponseData : MessageResponse
    {
        public CreditCardRegistration[] RegisteredCards { get; set; }
    }
}
