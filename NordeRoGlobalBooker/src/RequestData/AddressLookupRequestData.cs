/*
 * Holds address lookup search text and two flags that choose the search mode.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class AddressLookupRequestData
    {
        public string SearchText { get; set; }
        public bool IsDestinationSearch { get; set; }
        public bool UseLORRIRIACityDatabase { get; set; }
    }
}
