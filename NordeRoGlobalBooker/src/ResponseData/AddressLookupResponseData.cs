using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Addresses found for a free-text search.
    /// </summary>
    public class AddressLookupResponseData
    {
        public List<Address> Addresses { get; set; }
    }
}
