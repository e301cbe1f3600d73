/*
 * Pairs a credit card registration with the card details, for adding a registered card.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class AddRegisteredCreditCardRequestData
    {
        public CreditCardRegistration Registration { get; set; }

        public CreditCardDetails Details { get; set; }
    }
}
