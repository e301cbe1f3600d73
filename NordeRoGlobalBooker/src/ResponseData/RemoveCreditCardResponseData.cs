/*
 * Returns the registered cards left after removal, plus a Message.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class RemoveCreditCardResponseData : MessageResponse
    {
        public CreditCardRegistration[] RegisteredCards { get; set; }
    }
}
