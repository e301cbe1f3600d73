/*
 * Passes the raw XML reply to a payer edit to the base response type.
 */
namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class EditPayerResponse : RealexPayments.RealAuth.RealexResponse
	{

        public EditPayerResponse(string responseXML)
            : base(responseXML)
        { }
	}
}
