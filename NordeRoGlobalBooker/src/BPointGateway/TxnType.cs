using System.Xml.Serialization;

namespace NordeRo.GlobalBooker.BPointGateway
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public enum TxnType
    {
        NOT_SPECIFIED,

        MAIL_ORDER,

        TELEPHONE_ORDER,

        RECURRING,

        ECOMMERCE,

        CUSTOMER_PRESENT,

        CALL_CENTRE,

        IVR,

        INTERNET_ANONYMOUS,

        WEB_SHOP,
    }

}
