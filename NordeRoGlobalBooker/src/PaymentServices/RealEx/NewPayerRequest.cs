/*
 * Builds a payer-new request that registers a payer. The payer element carries type Business and
 * the PayerRef as attributes. Optional firstname and surname children are added only when
 * non-empty. A sha1hash element is appended last. The hash signs timestamp, merchant and payer
 * reference through two SHA-1 passes, the second salted with NormalPassword. Assign properties
 * before calling ConstructDoc once, then submit.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class NewPayerRequest : RealexRequest
    {
        public NewPayerRequest(string url) : base(url)
        { }

        public override void ConstructDoc()
        {
            XmlAttribute requestType = RequestDoc.CreateAttribute("type");
            // The payer-new type sits on the root beside the constructor's timestamp attribute.
            requestType.Value = "payer-new";
            Root?.Attributes?.Append(requestType);
            base.ConstructDoc();

            if (Root != null)
            {
                XmlNode payer = Root.AppendChild(RequestDoc.CreateElement("payer"));
                XmlAttribute payerType = RequestDoc.CreateAttribute("type");
                payerType.Value = "Business";
                payer.Attributes?.Append(payerType);
                XmlAttribute payerRef = RequestDoc.CreateAttribute("ref");
                payerRef.Value = this.PayerRef;
                payer.Attributes?.Append(payerRef);
                // Names are optional; a null or empty value adds no element.
                if (!string.IsNullOrEmpty(this.FirstName))
                {
                    XmlElement fName = RequestDoc.CreateElement("firstname");
                    fName.InnerText = this.FirstName;
                    payer.AppendChild(fName);
                }
                if (!string.IsNullOrEmpty(this.LastName))
                {
                    XmlElement sName = RequestDoc.CreateElement("surname");
                    sName.InnerText = this.LastName;
                    payer.AppendChild(sName);
                }
            }

            XmlElement hash = RequestDoc.CreateElement("sha1hash");
            hash.InnerText = RequestHash();

            Root?.AppendChild(hash);
        }

        private string RequestHash()
        {
            SHA1Managed sha1 = new SHA1Managed();
            // The empty slots yield T.M....P, four consecutive dots between merchant and payer.
            // Names are not signed.
            string toHash = this.TimeStamp + "." + this.MerchantID + "." + string.Empty + "." + string.Empty + "." + string.Empty + "." + this.PayerRef;
            byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(toHash));

            // The lowercase hex of the first digest, a dot and the password form the second-pass
            // input.
            string firstPass = RealexRequest.HexEncode(hashBytes) + "." + this.NormalPassword;

            byte[] resultBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(firstPass));
            string result = RealexRequest.HexEncode(resultBytes);

            return result;
        }
    }
}
