/*
 * Passes the raw XML reply to a card registration to the base response type.
 */
namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class NewCardResponse : RealexPayments.RealAuth.RealexResponse
	{
        public NewCardResponse(string responseXML)
            : base(responseXML)
        { }
	}
}
