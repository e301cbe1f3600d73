/*
 * Keeps registered cards in two lists, home and roaming, filled from the RegisteredCards of four
 * response types (add, get, remove and update). Each constructor and Update overload copies the
 * response's cards into just the one list chosen by isHome and leaves the other list untouched, so
 * filling both needs two calls, one per isHome value. Update replaces the chosen list wholesale
 * rather than merging cards into it.
 */
using System.Collections.Generic;
using System.Linq;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Registered cards.
    /// </summary>
    public class RegisteredCards
    {
        /// <summary>
        /// Gets or sets the list of home registered cards.
        /// </summary>
        /// <value>The list of home registered cards.</value>
        public List<CreditCardRegistration> HomeCards { get; set; }

        /// <summary>
        /// Gets or sets the list of roaming registered cards.
        /// </summary>
        /// <value>The list of roaming registered cards.</value>
        public IList<CreditCardRegistration> RoamingCards { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NordeRo.GlobalBooker.Models.RegisteredCards"/> class.
        /// </summary>
        public RegisteredCards()
        {
        }

        /// <summary>
        /// Sets only the list picked by isHome, so the other one stays null; a null response or
        /// null RegisteredCards leaves the chosen list null rather than empty.
        /// </summary>
        public RegisteredCards(AddRegisteredCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                // ToList copies the sequence into a new list, so later changes to the response's
                // collection don't alter it, though the card objects themselves are shared.
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public RegisteredCards(GetCreditCardsResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public RegisteredCards(RemoveCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public RegisteredCards(UpdateCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        /// <summary>
        /// Overwrites the list picked by isHome with the response's cards: for example, a response
        /// holding two cards with isHome false replaces RoamingCards with those two and keeps
        /// HomeCards as it was, while a null response sets the chosen list to null.
        /// </summary>
        public void Update(AddRegisteredCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public void Update(GetCreditCardsResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public void Update(RemoveCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }

        public void Update(UpdateCreditCardResponseData responseData, bool isHome)
        {
            if (isHome)
            {
                HomeCards = responseData?.RegisteredCards?.ToList();
            }
            else
            {
                RoamingCards = responseData?.RegisteredCards?.ToList();
            }
        }
    }
}
