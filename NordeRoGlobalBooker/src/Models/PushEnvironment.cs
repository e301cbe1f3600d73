namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The push service environment the device is registered with.
    /// </summary>
    public enum PushEnvironment
    {
        Production
    }
}
