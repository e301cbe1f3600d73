namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The kind of tip. It travels as a number; no value is named in the app.
    /// </summary>
    public enum TipType
    {
    }
}
