/*
 * Adds the entered verification text to the resend-verification fields.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class VerifyCustomerRequestData : ResendVerificationRequestData
	{
		public string EnteredVerificationText { get; set; }
	}
}
