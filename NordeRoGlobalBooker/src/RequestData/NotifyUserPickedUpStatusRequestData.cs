/*
 * Request body pairing a booking identifier with its picked-up flag.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class NotifyUserPickedUpStatusRequestData
	{
		public Models.BookingIdentifier Identifier { get; set; }

		public bool IsPickedUp { get; set; }
	}
}
