/*
 * Reports an RCCI operation's outcome as a ResultCode with status and error text, plus registered
 * card details: id, truncated and masked number, expiry month and year, and type.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class RcciResult
    {
        public enum ResultCode {Success, InvalidRCCI, InvalidCreditCard, Error}

        public ResultCode ResultStatus { get; set; }
        public string StatusDescription { get; set; }
        public string ErrorDescription { get; set; }
        public string RegisteredCreditCardId { get; set; }
        public string TruncatedPAN { get; set; }
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public string CardType { get; set; }
        public string MaskedCardNumber { get; set; }
    }
}
