/*
 * Request body with a numeric ID and a PIN request type.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class TrackMyTaxiForgotPinRequestData
	{
		public int ID { get; set; }

		public Models.TrackMyTaxiPinRequestType RequestType { get; set; }

	}
}
