
/*
 * Groups a message with customer, taxi company and remote settings data, with no behaviour.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class CustomerConfiguration
    {
        public string Message { get; set; }
        public CustomerDetails Customer { get; set; }
        public TaxiCompanyDetails TaxiCompany { get; set; }
        public DefaultAppSettings RemoteSettings { get; set; }
    }
}
