/*
 * Carries a single data stamp string for requests that need nothing else.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class DataStampedRequest
    {
        public string DataStamp { get; set; }
    }
}
