/*
 * Holds a log type, an optional booking identifier and a message text.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class LogRequestData
    {
        public LogType LogType { get; set; }
        public string BookingIdentifier { get; set; }
        public string Message { get; set; }
    }
}
