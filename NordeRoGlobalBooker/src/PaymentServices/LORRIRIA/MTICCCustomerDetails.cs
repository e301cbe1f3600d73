using System.Xml.Serialization;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    /// <summary>
    /// The card holder as a card registration request sends it, under the element name
    /// CustomerDetails.
    /// </summary>
    [XmlRoot("CustomerDetails")]
    public class MTICCCustomerDetails
    {
        public CustomerId CustomerID { get; set; }

        public string FirstName { get; set; }

        public string SurName { get; set; }

        public string ContactEmail { get; set; }

        public string ContactPhone { get; set; }
    }
}
