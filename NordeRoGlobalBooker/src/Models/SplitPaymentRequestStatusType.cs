namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// A friend's answer to a request to share a fare.
    /// </summary>
    public enum SplitPaymentRequestStatusType
    {
        Unknown = 0,
        Accepted = 1,
        Rejected = 2
    }
}
