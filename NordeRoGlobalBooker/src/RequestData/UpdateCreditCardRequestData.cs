/*
 * Request body wrapping the card registration to update.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class UpdateCreditCardRequestData
	{
		public CreditCardRegistration Registration { get; set; }
	}
}
