namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Enums
{
    /// <summary>
    /// The address component types the app reads; the names match the service's texts ignoring
    /// case. Types not named here are skipped when a reply is read.
    /// </summary>
    public enum AddressComponentType
    {
        Street_Number,
        Route,
        Locality,
        Sublocality,
        Administrative_Area_Level_1,
        Administrative_Area_Level_2,
        Country,
        Postal_Code,
        Premise,
        Subpremise
    }
}
