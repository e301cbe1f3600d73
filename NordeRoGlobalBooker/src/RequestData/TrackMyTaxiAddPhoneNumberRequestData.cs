/*
 * Request body with the mobile numbers to add and the PIN.
 */
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.RequestData
{
	public class TrackMyTaxiAddPhoneNumberRequestData
	{
		public List<string> MobileNumbers { get; set; }

		public string PIN { get; set; }
	}
}
