/*
 * Live-booking body: booking ID, mobile numbers and the action to apply to them.
 */
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.RequestData
{
	public class TrackMyTaxiLiveBookingPhoneNumberRequestData
	{
		public long BookingID { get; set; }

		public List<string> MobileNumbers { get; set; }

		public Models.TrackMyTaxiAction ODIAction { get; set; }
	}
}
