namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The platform push notifications are sent to.
    /// </summary>
    public enum PushTarget
    {
        Android
    }
}
