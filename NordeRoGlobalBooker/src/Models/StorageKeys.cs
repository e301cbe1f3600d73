namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Names of the lists kept in local storage; the name is the stored key.
    /// </summary>
    public enum StorageKeys
    {
        FavoriteLocations,
        TrackMyTaxiNumbers,
        RegisteredCards,
        Disclaimer
    }
}
