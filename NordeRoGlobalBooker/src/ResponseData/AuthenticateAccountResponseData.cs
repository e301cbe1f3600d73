namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a business account check.
    /// </summary>
    public class AuthenticateAccountResponseData
    {
        public bool Authenticated { get; set; }
    }
}
