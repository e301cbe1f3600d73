/*
 * Returns the customer's registered credit cards as an array.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetCreditCardsResponseData
    {
        public CreditCardRegistration[] RegisteredCards { get; set; }
    }
}
