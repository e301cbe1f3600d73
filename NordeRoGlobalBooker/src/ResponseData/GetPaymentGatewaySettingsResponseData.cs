namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// Reply to a payment gateway settings request. No member of it is read.
    /// </summary>
    public class GetPaymentGatewaySettingsResponseData
    {
    }
}
