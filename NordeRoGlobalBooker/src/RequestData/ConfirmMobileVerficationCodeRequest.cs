/*
 * Carries the code entered to confirm a mobile number.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class ConfirmMobileVerficationCodeRequest
    {
        public string VerificationCode { get; set; }
    }
}
