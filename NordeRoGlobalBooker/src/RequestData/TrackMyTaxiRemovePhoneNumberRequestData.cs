/*
 * Request body naming one mobile to remove, with its ID and PIN.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class TrackMyTaxiRemovePhoneNumberRequestData
	{
		public int ID { get; set; }

		public string Mobile { get; set; }

		public string PIN { get; set; }
	}
}
