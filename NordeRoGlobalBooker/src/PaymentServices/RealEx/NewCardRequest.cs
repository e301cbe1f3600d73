/*
 * Builds a card-new request that stores a card against a payer. ConstructDoc appends the type and
 * the merchant element, then a card block. The block holds the fixed reference, payer reference,
 * number, expiry, holder name and card type. Last comes a two-pass SHA-1 signature from
 * RequestHash. Card must be assigned before ConstructDoc, because both the card block and the hash
 * read from it.
 */
using System.Xml;
using System.Security.Cryptography;
using System.Text;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class NewCardRequest : RealexRequest
    {
        /// <summary>
        /// Required before ConstructDoc. A null Card throws NullReferenceException as soon as its
        /// number is read.
        /// </summary>
        public CreditCard Card { get; set; }
        public NewCardRequest(string url)  :base(url)
        {
        }

        public override void ConstructDoc()
        {
            XmlAttribute requestType = RequestDoc.CreateAttribute("type");
            requestType.Value = "card-new";
            Root?.Attributes?.Append(requestType);
            base.ConstructDoc();

            if (Root != null)
            {
                // The ref text must equal the fixed value signed in RequestHash, or the signature
                // will not match.
                XmlNode card = Root.AppendChild(RequestDoc.CreateElement("card"));
                XmlElement cardRef = RequestDoc.CreateElement("ref");
                // Note - this must be a valid reference to a card
                cardRef.InnerText = "taxiCard";
                card.AppendChild(cardRef);
                XmlElement cardPayerRef = RequestDoc.CreateElement("payerref");
                cardPayerRef.InnerText = PayerRef;
                card.AppendChild(cardPayerRef);
                // Number, expiry, holder name and type are copied as given, with no formatting or
                // checks here.
                XmlElement cardNum = RequestDoc.CreateElement("number");
                cardNum.InnerText = this.Card.CardNumber;
                card.AppendChild(cardNum);
                XmlElement cardExp = RequestDoc.CreateElement("expdate");
                cardExp.InnerText = this.Card.ExpiryDate;
                card.AppendChild(cardExp);
                XmlElement cardName = RequestDoc.CreateElement("chname");
                cardName.InnerText = this.Card.CardholderName;
                card.AppendChild(cardName);
                XmlElement cardType = RequestDoc.CreateElement("type");
                cardType.InnerText = this.Card.CardType;
                card.AppendChild(cardType);
            }

            XmlElement hash = RequestDoc.CreateElement("sha1hash");
            hash.InnerText = RequestHash();

            Root?.AppendChild(hash);

        }

        private string RequestHash()
        {
            SHA1Managed sha1 = new SHA1Managed();
            // Signed text is T.M....P.Name.Number: three empty slots, then payer, holder name and
            // card number. Expiry and card type are not signed.
            string toHash = this.TimeStamp + "." + this.MerchantID + "." + string.Empty + "." + string.Empty + "." + string.Empty
                + "." + this.PayerRef + "." + this.Card.CardholderName + "." + this.Card.CardNumber;
            byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(toHash));

            // The password salts the second pass: the hex of the first digest, a dot and the
            // password are hashed again.
            string firstPass = RealexRequest.HexEncode(hashBytes) + "." + this.NormalPassword;

            byte[] resultBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(firstPass));
            string result = RealexRequest.HexEncode(resultBytes);

            return result;
        }
    }
}
