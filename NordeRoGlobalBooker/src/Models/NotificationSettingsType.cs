namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The rows of the notification settings list; the two headers group the switches.
    /// </summary>
    public enum NotificationSettingsType
    {
        OnApproachHeader,
        SoundNotificationHeader,
        BookingAccept,
        CarOnApproach,
        EmailOnApproach,
        MessageOnApproach
    }
}
