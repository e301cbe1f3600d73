/*
 * Holds an optional UTC lower bound on booking creation time for a history request.
 */
using System;

namespace NordeRo.GlobalBooker.RequestData
{
    public class BookingHistoryRequest
    {
        public DateTime? FromBookingCreatedDateUTC
        {
            get;
            set;
        }
    }
}
