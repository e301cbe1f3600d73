/*
 * Carries the fleets data stamp for a host configuration request.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class GetHostConfigurationRequestData
    {
        public string FleetsDataStamp { get; set; }
    }
}
