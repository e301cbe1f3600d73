namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// How the forgotten password reset was sent. It travels as a number; no value is named
    /// in the app.
    /// </summary>
    public enum ForgottenPasswordNotificationType
    {
    }
}
