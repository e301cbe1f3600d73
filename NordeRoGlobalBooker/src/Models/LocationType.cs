namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The kind of place an address search looks for.
    /// </summary>
    public enum LocationType
    {
        Unknown
    }
}
