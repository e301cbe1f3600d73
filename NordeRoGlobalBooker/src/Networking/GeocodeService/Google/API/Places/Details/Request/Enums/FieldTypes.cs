namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Request.Enums
{
    /// <summary>
    /// Which place fields a details query asks for.
    /// </summary>
    public enum FieldTypes
    {
        /// <summary>
        /// The fields of the Basic data category the app reads: address components, formatted
        /// address, geometry and name.
        /// </summary>
        Basic
    }
}
