namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Whether the device is added to or taken off push notifications.
    /// </summary>
    public enum PushNotificationInstruction
    {
        Register = 0,
        Unregister = 1
    }
}
