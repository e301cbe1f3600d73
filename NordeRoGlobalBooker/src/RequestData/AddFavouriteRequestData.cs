/*
 * Holds a favourite location to save: its identifier, a display name and the address.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class AddFavouriteRequestData
    {
        public string Identifier { get; set; }

        public string Name { get; set; }

        public Address Address { get; set; }
    }
}
