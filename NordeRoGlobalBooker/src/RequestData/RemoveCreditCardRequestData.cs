/*
 * Request body wrapping the card registration to be removed.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class RemoveCreditCardRequestData
	{
		public CreditCardRegistration Registration { get; set; }
	}
}
