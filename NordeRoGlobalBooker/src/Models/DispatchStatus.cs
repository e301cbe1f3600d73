namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Where a booking is in its life, as the booking service reports it. Future, Past and
    /// Invitation are display states of the booking list.
    /// </summary>
    public enum DispatchStatus
    {
        New = 0,
        Creating = 1,
        Pending = 2,
        Accepted = 3,
        Dispatched = 4,
        PickedUp = 5,
        Completed = 6,
        Cancelling = 7,
        Cancelled = 8,
        NoPickup = 9,
        AutoDiscard = 10,
        Updating = 11,
        Future = 12,
        Past = 13,
        Invitation = 14
    }
}
