/*
 * Trip rating body: booking identifier, an optional rating identifier, the rating value and
 * comments.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class TripRatingRequestData
	{
		public BookingIdentifier Identifier { get; set; }
		public int? RatingIdentifier { get; set; }
		public int Rating { get; set; }
		public string Comments { get; set; }
	}
}
