/*
 * Carries the service provider details data stamp that the caller holds.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class GetServiceProviderDetailsRequestData
    {
        public string ServiceProviderDetailsDataStamp { get; set; }
    }
}
