using System.Xml.Serialization;

namespace NordeRo.GlobalBooker.BPointGateway
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public enum PaymentType
    {

        NOT_SPECIFIED,

        PAYMENT,

        REFUND,

        CAPTURE,

        UNMATCHED_REFUND,

        PREAUTH,

        REVERSAL,

        DE_REJECTION,
    }

}
