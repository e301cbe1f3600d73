/*
 * Loads a gateway reply into an XmlDocument, from which subclasses pick their result node into
 * ResponseResult. Malformed XML makes the constructor throw. Deserialize turns an XML fragment
 * into T and returns T's default for null or empty input.
 */
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
    public class LORRIRIAPaymentServiceResponse
    {
        // Properties
        public XmlDocument ResponseDoc { get; }
        public XmlNode ResponseResult { get; set; }

        // Constructor
        public LORRIRIAPaymentServiceResponse(string responseXML)
        {
            // Setup response doc
            ResponseDoc = new XmlDocument();
            // With a null resolver, the parser does not fetch external resources referenced by the
            // reply.
            ResponseDoc.XmlResolver = null;
            ResponseDoc.LoadXml(responseXML);
        }

        public T Deserialize<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return default(T);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();
            using (StringReader textReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }


    }
}
