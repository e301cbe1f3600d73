using System.Collections.Generic;
using System.Linq;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// What the booking service offers at a location, taken from its service reply. Stamped parts
    /// are taken as sent, so they are null when the reply carried none.
    /// </summary>
    public class ServiceDetails
    {
        public ServiceDetails(ServiceResponseData serviceResponse)
        {
            IsServiced = serviceResponse.IsServiced;
            ServiceFailureMessage = serviceResponse.ServiceFailureMessage;
            CurrencySymbol = serviceResponse.CurrencySymbol;
            ServiceSettings = serviceResponse.ServiceSettings?.Data;
            PaymentGateways = serviceResponse.PaymentGateways?.Data;
            FleetSettings = serviceResponse.FleetSettings?.Data;
            Tips = serviceResponse.Tips?.Data;
        }

        public bool IsServiced { get; }

        public string ServiceFailureMessage { get; }

        public string CurrencySymbol { get; }

        public AppServiceSettings ServiceSettings { get; }

        public IEnumerable<PaymentGatewaySettings> PaymentGateways { get; }

        /// <summary>
        /// The first active gateway, or null.
        /// </summary>
        public PaymentGatewaySettings DefaultPaymentGateway => PaymentGateways?.FirstOrDefault(pg => pg.IsActive);

        public IEnumerable<FleetServiceSettings> FleetSettings { get; }

        public IList<TipInfo> Tips { get; }

        /// <summary>
        /// The fleets that have service settings here, each cut down to the car types those
        /// settings list. Null when fleets is null.
        /// </summary>
        public IList<FleetDetails> GetActiveFleetsForArea(IList<FleetDetails> fleets)
        {
            if (fleets == null)
            {
                return null;
            }
            var activeFleets = new List<FleetDetails>();
            foreach (FleetDetails fleet in fleets)
            {
                FleetServiceSettings settings = FleetSettings?.FirstOrDefault(fs => string.CompareOrdinal(fs.Identifier, fleet.Identifier) == 0);
                if (settings != null)
                {
                    activeFleets.Add(new FleetDetails(fleet, settings.CarTypeIdentifiers));
                }
            }
            return activeFleets;
        }
    }
}
