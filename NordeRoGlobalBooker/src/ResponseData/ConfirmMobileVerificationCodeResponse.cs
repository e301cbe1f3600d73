/*
 * An empty class; a confirm-code call returns no data fields.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class ConfirmMobileVerificationCodeResponse
    {
    }
}
