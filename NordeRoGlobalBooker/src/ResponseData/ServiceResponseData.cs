/*
 * Returns service data for a location on top of ServiceBase: service, payment gateway and fleet
 * settings, roaming and service area boundaries, tips and the two fare disclaimers. Each of these
 * comes as a DataStampedResponse that matches a stamp on ServiceRequestData, so the caller can
 * compare its stamps with the ones returned. Plain properties add currency, roaming system ID,
 * time zone, a booking fee rule for cash bookings, a fee link and a flight option flag.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class ServiceResponseData : ServiceBase
    {
        public DataStampedResponse<AppServiceSettings> ServiceSettings { get; set; }

        public DataStampedResponse<PaymentGatewaySettings[]> PaymentGateways { get; set; }

        public DataStampedResponse<FleetServiceSettings[]> FleetSettings { get; set; }

        public string CurrencySymbol { get; set; }

        public string CurrencyCode { get; set; }

        public string RoamingSystemID { get; set; }

        public DataStampedResponse<List<GEOLocation>> RoamingSystemBoundaries { get; set; }

        public DataStampedResponse<List<GEOLocation>> ServiceAreaBoundaries { get; set; }

        public DataStampedResponse<List<TipInfo>> Tips { get; set; }

        public string TimeZoneID { get; set; }

        public bool BookingFeeRequiredForCashBooking { get; set; }

        public string ServiceFeeLink { get; set; }

        public DataStampedResponse<string> FareEstimateMeteredDisclaimer { get; set; }

        public DataStampedResponse<string> FareEstimateFixedPriceDisclaimer { get; set; }

        public bool FlightOptionEnabled { get; set; }

               
    }
}
