namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    /// <summary>
    /// Reply to CreateRCCIRequest, built by SubmitRequest from the raw reply.
    /// </summary>
    public class CreateRCCIResponse : LORRIRIAPaymentServiceResponse
    {
        public CreateRCCIResponse(string responseXML) : base(responseXML)
        {
            ResponseResult = ResponseDoc.GetElementsByTagName("CreateRCCIResult").Item(0);
        }
    }
}
