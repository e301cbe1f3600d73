namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The kind of Track My Taxi PIN request. It travels as a number; no value is named in
    /// the app.
    /// </summary>
    public enum TrackMyTaxiPinRequestType
    {
    }
}
