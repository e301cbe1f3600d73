namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Which address of the booking service a request goes to: Default, Login and Global use the
    /// app's default address, HostHome and NewBooking the home host, HostRoaming and HostAlternate
    /// the roaming host.
    /// </summary>
    public enum RequestType
    {
        Default,
        Global,
        HostAlternate,
        HostHome,
        HostRoaming,
        Login,
        NewBooking
    }
}
