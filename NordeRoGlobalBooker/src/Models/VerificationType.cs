namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// How a new customer receives the verification code.
    /// </summary>
    public enum VerificationType
    {
        Email = 0,
        SMS = 1
    }
}
