/*
 * Holds the customer's answer to the terms and conditions prompt.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class AcceptTAndCRequestData
	{

		public bool TermsAndConditionsAccepted { get; set; }
	}
}
