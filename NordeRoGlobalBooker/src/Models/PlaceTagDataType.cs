namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The kind of value a place's data field holds.
    /// </summary>
    public enum PlaceTagDataType
    {
        String,
        Integer,
        Decimal,
        Boolean,
        DateTime
    }
}
