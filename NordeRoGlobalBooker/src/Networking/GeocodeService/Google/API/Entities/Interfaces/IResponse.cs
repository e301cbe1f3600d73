namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Interfaces
{
    /// <summary>
    /// A web API reply, with the text it was read from and the query that asked for it.
    /// </summary>
    public interface IResponse
    {
        string RawJson { get; set; }

        string RawQueryString { get; set; }
    }
}
