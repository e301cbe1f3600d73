namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// Whether the gateway carried out a call.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public enum ResponseCode
    {
        SUCCESS,

        ERROR,
    }
}
