namespace NordeRo.GlobalBooker.BusinessLogic
{
    /// <summary>
    /// How a login asks the booking service to protect the session: encrypted request and reply
    /// bodies, and a protected session token.
    /// </summary>
    public class ApiCallSettings
    {
        public bool UseCryptoForResponse { get; set; }

        public bool UseCryptoForRequest { get; set; }

        public bool ProtectLoginSessionToken { get; set; }
    }
}
