/*
 * Builds a payer-edit request document. After the base merchant element it adds a payer element
 * typed Business and keyed by PayerRef, then a sha1hash signature. The payer gets first name and
 * surname children only when those values are non-empty. The signature covers only timestamp,
 * merchant and payer reference, so changing the names leaves it unchanged. Set the properties
 * before ConstructDoc runs, because the elements and the hash read them at that moment.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class EditPayerRequest : RealexRequest
    {
        public EditPayerRequest(string url) : base(url)
        { }

        public override void ConstructDoc()
        {
            XmlAttribute requestType = RequestDoc.CreateAttribute("type");
            requestType.Value = "payer-edit";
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
                // A null or empty name is left out rather than sent as an empty element.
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

            // The signature goes after the payer element, as the root's last child.
            XmlElement hash = RequestDoc.CreateElement("sha1hash");
            hash.InnerText = RequestHash();

            Root?.AppendChild(hash);

        }

        private string RequestHash()
        {
            SHA1Managed sha1 = new SHA1Managed();
            // The three empty slots between merchant and payer produce four dots in a row, e.g.
            // T.M....P.
            string toHash = this.TimeStamp + "." + this.MerchantID + "." + string.Empty + "." + string.Empty + "." + string.Empty +  "." + this.PayerRef;
            byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(toHash));

            // The password never appears in the document; it only enters the second digest.
            string firstPass = RealexRequest.HexEncode(hashBytes) + "." + this.NormalPassword;

            byte[] resultBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(firstPass));
            string result = RealexRequest.HexEncode(resultBytes);

            return result;
        }
    }
}
