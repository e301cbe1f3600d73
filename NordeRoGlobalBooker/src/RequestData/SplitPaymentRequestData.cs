/*
 * Split-payment body. JsonIgnore drops Identifier from JSON, so only the mobile numbers serialize.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.RequestData
{
	public class SplitPaymentRequestData
	{
		[JsonIgnore]
		public Models.BookingIdentifier Identifier { get; set; }

		public List<string> MobileNumbers { get; set; }
	}
}
