/*
 * Holds the title and detail text of a split payment message.
 */
namespace NordeRo.GlobalBooker.Models
{
	public class SplitPaymentMessage
	{
		public string Title { get; set; }
		public string Detail { get; set; }
	}
}
