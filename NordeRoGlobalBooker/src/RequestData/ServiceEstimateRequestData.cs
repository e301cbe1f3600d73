/*
 * Estimate request: booking summary, requested date type, provider identifier and outload target
 * filter.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class ServiceEstimateRequestData
	{
		public BookingSummary Booking { get; set; }
		public BookingDateType RequestedDateType { get; set; }
		public string ProviderGlobalIdentifier { get; set; }
		public string OutloadTargetFilter { get; set; }
	}
}
