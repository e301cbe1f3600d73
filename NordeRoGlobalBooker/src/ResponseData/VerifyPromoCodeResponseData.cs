/*
 * Returns one message string, without inheriting from MessageResponse.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class VerifyPromoCodeResponseData
    {

        public string Message { get; set; }
    }
}
