namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The outside sign-in a customer uses.
    /// </summary>
    public enum OAuthProviderType
    {
        Facebook = 0
    }
}
