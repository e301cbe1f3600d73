/*
 * Request body holding only a data stamp string.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class TrackMyTaxiRetrievePhoneNumberRequestData
	{
		public string DataStamp { get; set; }
	}
}
