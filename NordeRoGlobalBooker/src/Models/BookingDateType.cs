/*
 * How a booking time is given: in UTC, in local time, or as next available.
 */
namespace NordeRo.GlobalBooker.Models
{
    public enum BookingDateType
    {
        UTC,
        Local,
        NextAvailable
    }
}
