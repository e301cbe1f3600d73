namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The rows of the booking settings list.
    /// </summary>
    public enum SettingType
    {
        Payment,
        Card,
        Account,
        CarType,
        Tip,
        PreferredDriver
    }
}
