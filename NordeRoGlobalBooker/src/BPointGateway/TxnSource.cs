using System.Xml.Serialization;

namespace NordeRo.GlobalBooker.BPointGateway
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:Eve")]
    public enum TxnSource
    {

        UNSPECIFIED,

        IVR,

        INTERNETANNONYMOUS,

        MERCHANTBACKOFFICE,

        CALLCENTER,

        API,

        ISHOP,

        MOBILEBACKOFFICE,

        CUSTOMERPORTAL,

        SFTP,

        MERCHANTSUITE,

        INVOICE,

        VICROADS_BOOKINGS,

        VICROADS_REPLACEMENTS,

        VICROADS_ONLINEWEBPAY,

        VICROADS_HISTORYREPORT,
    }

}
