/*
 * Request body holding only a data stamp string for remarks.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class RemarksRequestData
	{
		public string DataStamp { get; set; }
	}
}
