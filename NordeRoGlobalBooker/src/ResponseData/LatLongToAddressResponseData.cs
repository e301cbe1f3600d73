/*
 * Returns the address found for a location.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class LatLongToAddressResponseData
    {
        public Address Address { get; set; }
    }
}
