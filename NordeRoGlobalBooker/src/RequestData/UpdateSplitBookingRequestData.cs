/*
 * Request body with a token and the new split-payment status.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class UpdateSplitBookingRequestData
	{
		public string Token { get; set; }

		public Models.SplitPaymentRequestStatusType SplitPaymentRequestStatus { get; set; }
	}
}
