/*
 * Base class for the gateway's XML requests. The constructor fixes a timestamp and creates a
 * request root that carries it. Subclasses override ConstructDoc to add their type, fields and
 * signature around the base merchant element. SubmitTransaction posts the finished document and
 * wraps the reply in the requested type. HexEncode gives the lowercase hex form that the subclass
 * signatures use.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class RealexRequest
    {
        private string url = "";

        public XmlDocument RequestDoc;
        public XmlNode Root;
        public string TimeStamp;
        public string MerchantID { get; set; }
        public string PayerRef { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string NormalPassword { get; set; }

        public RealexRequest(string url)
        {
            // A null url throws here.
            this.url = url.Clone() as string;
            // Local time to the second, as 14 digits. The same value feeds the timestamp attribute
            // and every subclass hash, so the two always agree.
            TimeStamp = DateTime.Now.ToString("yyyyMMddHHmmss");

            RequestDoc = new XmlDocument();
            Root = RequestDoc.AppendChild(RequestDoc.CreateElement("request"));
            XmlAttribute stamp = RequestDoc.CreateAttribute("timestamp");
            stamp.Value = TimeStamp;
            Root.Attributes?.Append(stamp);
        }

        /// <summary>
        /// The element is skipped when MerchantID is empty, but subclass hashes still include the
        /// empty value.
        /// </summary>
        public virtual void ConstructDoc()
        {
            if (!string.IsNullOrEmpty(this.MerchantID))
            {
                XmlElement merchantId = RequestDoc.CreateElement("merchantid");
                merchantId.InnerText = this.MerchantID;
                Root.AppendChild(merchantId);
            }
        }

        public static string HexEncode(IEnumerable<byte> data)
        {
            // Each byte becomes two uppercase hex digits and the whole string is then lowercased.
            // For example, bytes 0x0A, 0xFF give 0aff, and no bytes give an empty string.
            string res = data.Aggregate<byte, string>("", (current, b) => current + b.ToString("X2"));
            res = res.ToLower();
            return res;
        }

        /// <summary>
        /// T needs a public constructor that takes the response string, as the response classes
        /// have.
        /// </summary>
        public T SubmitTransaction<T>()
        {
            string requestString = RequestDoc.InnerXml;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.ContentType = "text/xml";
            req.UserAgent = "Realex Payments C# Sample Code.";
            req.Timeout = 45000;
            req.AllowAutoRedirect = false;
            // The length is the UTF-8 byte count, matching the StreamWriter's default UTF-8
            // encoding.
            req.ContentLength = Encoding.UTF8.GetByteCount(requestString);
            req.Method = "POST";

            try
            {
                StreamWriter writer = new StreamWriter(req.GetRequestStream());
                writer.Write(requestString);
                writer.Flush();
                writer.Close();

                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                // A missing response stream is raised as a WebException so that the catch below
                // handles it.
                StreamReader streamReader = new StreamReader(response.GetResponseStream() ?? throw new WebException());
                var responseString = streamReader.ReadToEnd();
                streamReader.Close();

                return (T)Activator.CreateInstance(typeof(T), responseString);
            }
            catch (WebException)
            {
                // Any WebException, including the ones GetResponse raises for HTTP error statuses,
                // returns default(T), which is null for the response classes. Other exceptions
                // propagate.
                return default(T);
            }
        }
    }
}
