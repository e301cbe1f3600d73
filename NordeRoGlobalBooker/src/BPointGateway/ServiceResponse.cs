namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// The gateway's answer to a call.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public class ServiceResponse
    {
        public ResponseCode ResponseCode { get; set; }
    }
}
