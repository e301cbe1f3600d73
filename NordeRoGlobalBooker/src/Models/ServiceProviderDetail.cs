using System.Collections.Generic;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The operators of the home area and of the area the customer roams in.
    /// </summary>
    public class ServiceProviderDetail
    {
        public IList<ServiceProviderDetails> HomeServiceProviders { get; set; }

        public IList<ServiceProviderDetails> RoamingServiceProviders { get; set; }
    }
}
