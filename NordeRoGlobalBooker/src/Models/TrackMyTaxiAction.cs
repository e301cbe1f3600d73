namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// What a Track My Taxi phone number request does. It travels as a number; no value is
    /// named in the app.
    /// </summary>
    public enum TrackMyTaxiAction
    {
    }
}
