/*
 * Returns the address found for a free-text lookup.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class LatLongForAddressResponseData
    {
        public Address Address { get; set; }
    }
}
