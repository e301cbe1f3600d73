/*
 * Exposes the reply's first ValidateRCCIResult element as ResponseResult, or null when there is
 * none.
 */
namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    public class ValidateRCCIResponse : LORRIRIAPaymentServiceResponse
    {
        public ValidateRCCIResponse(string responseXML) : base(responseXML)
        {
            this.ResponseResult = this.ResponseDoc.GetElementsByTagName("ValidateRCCIResult").Item(0);
        }
    }
}
