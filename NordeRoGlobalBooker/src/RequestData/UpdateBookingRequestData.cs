/*
 * Booking update body: identifier, tip, price, a preferred-service flag, and pickup and dropoff
 * remarks as name-identifier pairs.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class UpdateBookingRequestData
	{
		public BookingIdentifier Identifier { get; set; }

		public TipInfo Tip { get; set; }

		public BookingPrice Price { get; set; }

		public bool IsPreferredService { get; set; }

		public NameIdentifierPair PickupRemarks { get; set; }
		public NameIdentifierPair DropoffRemarks { get; set; }
	}
}
