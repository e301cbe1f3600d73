namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a booking cancellation.
    /// </summary>
    public class CancelBookingResponseData : MessageResponse
    {
    }
}
