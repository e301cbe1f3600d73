namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Severity of a message sent to the service log.
    /// </summary>
    public enum LogType
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }
}
