/*
 * Builds a ValidateRCCI request. The base constructor lays out the envelope with the GPS location,
 * then ConstructDoc appends the customer ID and RCCI, leaving out either when null.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    public class ValidateRCCIRequest : LORRIRIAPaymentServiceRequest
    {

        // Constructor
        public ValidateRCCIRequest(GPSLocation location)
            : base(location)
        {
            ReqType = RequestType.ValidateRCCI;
        }


        // Properties
        public CustomerId CustomerId { get; set; }
        public RCCI RCCI { get; set; }

        public override void ConstructDoc()
        {
            AppendToRequest(CustomerId);
            AppendToRequest(RCCI);
        }

    }
}
