/*
 * Passes the raw XML reply to a payer registration to the base response type.
 */
namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class NewPayerResponse : RealexPayments.RealAuth.RealexResponse
    {
        public NewPayerResponse(string responseXML)
            : base(responseXML)
        { }
	}
}
