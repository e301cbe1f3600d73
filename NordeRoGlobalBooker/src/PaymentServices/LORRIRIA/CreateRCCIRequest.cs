using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    /// <summary>
    /// Registers a card: the merchant, the card holder, the encryption used, the card and, when
    /// the gateway checks addresses, the billing address, each written under RequestElement.
    /// </summary>
    public class CreateRCCIRequest : LORRIRIAPaymentServiceRequest
    {
        public CreateRCCIRequest(GPSLocation location)
            : base(location)
        {
        }

        public MGID MGID { get; set; }

        public MTICCCustomerDetails CustomerDetails { get; set; }

        public Models.Encryption Encryption { get; set; }

        public FullCreditCardDetails FullCreditCardDetails { get; set; }

        /// <summary>
        /// Left out of the request when null.
        /// </summary>
        public AVSDetails AVSDetails { get; set; }

        public override void ConstructDoc()
        {
            AppendToRequest(MGID);
            AppendToRequest(CustomerDetails);
            AppendToRequest(Encryption);
            AppendToRequest(FullCreditCardDetails);
            AppendToRequest(AVSDetails);
        }
    }
}
