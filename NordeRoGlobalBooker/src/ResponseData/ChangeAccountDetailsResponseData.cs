using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a business account change with the customer's updated details.
    /// </summary>
    public class ChangeAccountDetailsResponseData
    {
        public CustomerDetails Customer { get; set; }
    }
}
