/*
 * Answers three XML payment gateway protocols over HTTP POST, routed by Map: a SOAP 1.1 token
 * service, a SOAP 1.2 card registration service whose operation comes from the op query value, and
 * a plain XML payer and card service. The first two share one token dictionary, keyed by a new
 * GUID per stored card and holding the customer reference, and they lock it for the length of each
 * operation. Each handler parses the request body into an XDocument, builds the reply from the
 * operation's outcome and passes it to ReplyAsync, which logs the outcome to the console and
 * writes the XML without indentation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace BookingServer
{
    /// <summary>
    /// Stands in for the card payment gateways: the token service (SOAP 1.1, namespace urn:Eve),
    /// the card registration service (SOAP 1.2, ?op=CreateRCCI or ValidateRCCI) and the RealEx
    /// XML service. They are billing services, so every call is refused unless a test in this
    /// process sets Accept.
    /// </summary>
    public class Gateways
    {
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Eve = "urn:Eve";
        private static readonly XNamespace Rcci = "http://schemas.dispatchvendor.example/external/2.26.0/PaymentGatewayCreditCardService";
        private const string Refusal = "Refused: this stand-in gateway accepts calls only in tests.";

        /// <summary>
        /// Tokens issued, with the customer reference each card was stored for.
        /// </summary>
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();

        /// <summary>
        /// Set by a test to make the gateways accept calls; while false they refuse them all.
        /// </summary>
        public static bool Accept { get; set; }

        /// <summary>
        /// Maps the gateways at ~/Gateways/BPoint, ~/Gateways/RCCI and ~/Gateways/RealEx, and the
        /// booking API's gateway settings route.
        /// </summary>
        public static void Map(WebApplication app, BookingApi api, ServerStore store)
        {
            var gateways = new Gateways();
            app.MapPost("Gateways/BPoint", new RequestDelegate(gateways.TokenServiceAsync));
            app.MapPost("Gateways/RCCI", new RequestDelegate(gateways.CardRegistrationAsync));
            app.MapPost("Gateways/RealEx", new RequestDelegate(gateways.RealExAsync));
            api.Add("CustomerApp/GetPaymentGatewaySettings", call => new { PaymentGateways = store.Data["PaymentGateways"] }, true);
        }

        /// <summary>
        /// AddToken stores the card under a new token, SearchTokens finds a token, DeleteToken
        /// removes one.
        /// </summary>
        private async Task TokenServiceAsync(HttpContext context)
        {
            var call = (await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted)).Root.Element(Soap11 + "Body").Elements().First();
            var operation = call.Name.LocalName;
            string Field(string name) => (string)call.Descendants(Eve + name).FirstOrDefault();
            var answer = new XElement(Eve + operation + "Response");
            bool done;
            lock (_tokens)
            {
                switch (Accept ? operation : null)
                {
                    case "AddToken":
                        var token = Guid.NewGuid().ToString("N");
                        _tokens[token] = Field("CRN1");
                        var number = Field("CardNumber") ?? "";
                        answer.Add(new XElement(Eve + "AddTokenResult",
                            new XElement(Eve + "CRN1", Field("CRN1")),
                            new XElement(Eve + "Token", token),
                            new XElement(Eve + "MaskedCardNumber", number[..Math.Min(6, number.Length)] + "..." + number[Math.Max(0, number.Length - 3)..]),
                            new XElement(Eve + "ExpiryDate", Field("ExpiryDate"))));
                        done = true;
                        break;
                    case "SearchTokens":
                        done = _tokens.ContainsKey(Field("Token") ?? "");
                        break;
                    case "DeleteToken":
                        done = _tokens.Remove(Field("token") ?? "");
                        break;
                    default:
                        done = false;
                        break;
                }
            }
            answer.Add(new XElement(Eve + (operation == "DeleteToken" ? "DeleteTokenResult" : "response"),
                new XElement(Eve + "ResponseCode", done ? "SUCCESS" : "ERROR"),
                new XElement(Eve + "ResponseMessage", done ? "Done." : Accept ? "The token was not found." : Refusal)));
            await ReplyAsync(context, operation, done, "text/xml; charset=utf-8", new XElement(Soap11 + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap11), new XElement(Soap11 + "Body", answer)));
        }

        /// <summary>
        /// CreateRCCI registers the card under a new token for the customer; ValidateRCCI checks
        /// that the token belongs to the customer.
        /// </summary>
        private async Task CardRegistrationAsync(HttpContext context)
        {
            var request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            string Field(string name) => (string)request.Descendants().FirstOrDefault(e => e.Name.LocalName == name);
            var operation = (string)context.Request.Query["op"];
            var result = new XElement(Rcci + operation + "Result");
            bool done;
            lock (_tokens)
            {
                if (Accept && operation == "CreateRCCI")
                {
                    var token = Guid.NewGuid().ToString("N");
                    _tokens[token] = Field("CustomerID");
                    var pan = Field("PAN") ?? "";
                    result.Add(new XElement(Rcci + "RCCI", new XElement(Rcci + "Value", token)),
                        new XElement(Rcci + "TruncatedPAN", pan[..Math.Min(4, pan.Length)] + "****" + pan[Math.Max(0, pan.Length - 4)..]),
                        new XElement(Rcci + "ExpiryMonth", Field("ExpiryMonth")),
                        new XElement(Rcci + "ExpiryYear", Field("ExpiryYear")));
                    done = true;
                }
                else
                {
                    done = Accept && operation == "ValidateRCCI" && _tokens.TryGetValue(Field("RCCI") ?? "", out var owner) && owner == Field("CustomerId");
                }
            }
            result.AddFirst(new XElement(Rcci + "Status",
                new XElement(Rcci + "Code", done ? "Success" : "Error"),
                new XElement(Rcci + "StatusDescription", done ? "Done." : "Not done."),
                new XElement(Rcci + "ErrorDescription", done ? null : Accept ? "The card is not registered for this customer." : Refusal)));
            await ReplyAsync(context, operation, done, "application/soap+xml; charset=utf-8",
                new XElement(Soap12 + "Envelope", new XAttribute(XNamespace.Xmlns + "soap12", Soap12), new XElement(Soap12 + "Body", new XElement(Rcci + operation + "Response", result))));
        }

        /// <summary>
        /// Payer and card requests: result 00 when accepted, 1 when refused.
        /// </summary>
        private async Task RealExAsync(HttpContext context)
        {
            var request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            var type = (string)request.Root.Attribute("type");
            await ReplyAsync(context, type, Accept, "text/xml; charset=utf-8", new XElement("response",
                new XAttribute("timestamp", DateTime.Now.ToString("yyyyMMddHHmmss")),
                new XElement("merchantid", (string)request.Root.Element("merchantid")),
                new XElement("result", Accept ? "00" : "1"),
                new XElement("message", Accept ? "Successful" : Refusal)));
        }

        private static async Task ReplyAsync(HttpContext context, string operation, bool done, string contentType, XElement reply)
        {
            Console.WriteLine($"POST {context.Request.Path} {operation} -> {(done ? "ok" : Accept ? "failed" : "refused")}");
            context.Response.ContentType = contentType;
            await context.Response.WriteAsync(reply.ToString(SaveOptions.DisableFormatting));
        }
    }
}
