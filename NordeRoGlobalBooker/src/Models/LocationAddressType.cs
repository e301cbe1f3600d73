namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The kind of location a booking address is.
    /// </summary>
    public enum LocationAddressType
    {
        Address
    }
}
