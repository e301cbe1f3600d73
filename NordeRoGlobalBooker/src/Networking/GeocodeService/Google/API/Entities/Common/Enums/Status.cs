namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Enums
{
    /// <summary>
    /// The "status" of a Places reply; the names match the service's texts ignoring case.
    /// </summary>
    public enum Status
    {
        Ok,
        Zero_Results,
        Over_Query_Limit,
        Request_Denied,
        Invalid_Request,
        Unknown_Error,
        Not_Found
    }
}
