/*
 * Favourite update body: identifier string, display name and address.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class UpdateFavouriteRequestData
	{
		public string Identifier { get; set; }

		public string Name { get; set; }

		public Address Address { get; set; }
	}
}
