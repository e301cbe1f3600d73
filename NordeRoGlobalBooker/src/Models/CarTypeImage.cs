namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The picture of a car type. It travels as a number; no value is named in the app.
    /// </summary>
    public enum CarTypeImage
    {
    }
}
