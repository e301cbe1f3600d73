/*
 * Builds the XML document that cancels a stored card for a payer. ConstructDoc adds the request
 * type, the merchant element from the base class, a card block, and last a signature that
 * RequestHash derives from the same values. Set MerchantID, PayerRef and NormalPassword first,
 * call ConstructDoc once, then send with SubmitTransaction.
 */
using System.Xml;
using System.Security.Cryptography;
using System.Text;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class DeleteCardRequest : RealexRequest
    {
        public DeleteCardRequest(string url)  :base(url)
        {
        }

        public string Token { get; set; }
        public override void ConstructDoc()
        {
            // The card-cancel-card type joins the timestamp attribute the constructor already put
            // on the root.
            XmlAttribute requestType = RequestDoc.CreateAttribute("type");
            requestType.Value = "card-cancel-card";
            Root?.Attributes?.Append(requestType);
            base.ConstructDoc();

            if (Root != null)
            {
                // The card block carries only the fixed reference and its payer; no card number or
                // expiry is sent.
                XmlNode card = Root.AppendChild(RequestDoc.CreateElement("card"));
                XmlElement cardRef = RequestDoc.CreateElement("ref");
                // Note - this must be a valid reference to a card
                cardRef.InnerText = "taxiCard";
                card.AppendChild(cardRef);
                XmlElement cardPayerRef = RequestDoc.CreateElement("payerref");
                cardPayerRef.InnerText = PayerRef;
                card.AppendChild(cardPayerRef);
            }

            // The hash element is appended last, after every field it signs.
            XmlElement hash = RequestDoc.CreateElement("sha1hash");
            hash.InnerText = RequestHash();

            Root?.AppendChild(hash);
        }

        private string RequestHash()
        {
            SHA1Managed sha1 = new SHA1Managed();
            // Signed text is timestamp, merchant, payer and the fixed reference joined by dots,
            // e.g. T.M.P.taxiCard. The reference must match the ref element text above.
            string toHash = this.TimeStamp + "." + this.MerchantID + "." + this.PayerRef + "." + "taxiCard";
            byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(toHash));

            // Second pass: the lowercase hex of the first digest, a dot and the password are
            // hashed again and hex-encoded.
            string firstPass = RealexRequest.HexEncode(hashBytes) + "." + this.NormalPassword;

            byte[] resultBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(firstPass));
            string result = RealexRequest.HexEncode(resultBytes);

            return result;
        }
    }
}
