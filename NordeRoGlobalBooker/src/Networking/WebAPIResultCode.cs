namespace NordeRo.GlobalBooker.Networking
{
    /// <summary>
    /// The ErrorCode of a reply header.
    /// </summary>
    public enum WebAPIResultCode
    {
        Success = 0,
        Failed = 1,
        InvalidSessionToken = 2,
        InvalidOpenAuthUser = 3,
        ExternalVerificationFailed = 4
    }
}
