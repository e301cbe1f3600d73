namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    /// <summary>
    /// The merchant's identifier at the card registration service.
    /// </summary>
    public class MGID
    {
        public string Value { get; set; }
    }
}
