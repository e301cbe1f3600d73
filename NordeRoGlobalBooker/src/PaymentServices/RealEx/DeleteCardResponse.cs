/*
 * Passes the raw XML reply to a card cancel to the base response type.
 */
namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class DeleteCardResponse :RealexPayments.RealAuth.RealexResponse
	{
        public DeleteCardResponse(string responseXML)
            : base(responseXML)
        { 
        }
    }
}
