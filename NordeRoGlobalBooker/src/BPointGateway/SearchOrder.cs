namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// The order of a transaction search's results.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public enum SearchOrder
    {
        ASCENDING,

        DESCENDING,
    }
}
