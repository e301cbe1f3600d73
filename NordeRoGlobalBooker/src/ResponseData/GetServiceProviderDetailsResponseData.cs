/*
 * Returns the service provider list wrapped in a DataStampedResponse with its stamp and sync code.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetServiceProviderDetailsResponseData
    {
        public DataStampedResponse<List<ServiceProviderDetails>> ServiceProviders { get; set; }
    }

}
