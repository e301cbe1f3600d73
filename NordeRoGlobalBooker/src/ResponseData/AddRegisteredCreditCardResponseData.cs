using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a card registration with the registered cards.
    /// </summary>
    public class AddRegisteredCreditCardResponseData
    {
        public CreditCardRegistration[] RegisteredCards { get; set; }
    }
}
