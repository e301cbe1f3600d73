/*
 * Names the payment gateway whose settings are requested.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class GetPaymentGatewaySettingsRequestData
    {
        public string Identifier { get; set; }
    }
}
