using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// Client of the card gateway's token service: SOAP 1.1 posts to Url in the namespace
    /// urn:Eve. Each ...Async call returns at once and raises its ...Completed event on the
    /// caller's synchronization context, with what the reply holds or the error of the call.
    /// </summary>
    public class Service
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "urn:Eve";

        private static readonly HttpClient _httpClient = new HttpClient();

        public string Url { get; set; }

        public event EventHandler<AddTokenCompletedEventArgs> AddTokenCompleted;

        public event EventHandler<SearchTokensCompletedEventArgs> SearchTokensCompleted;

        public event EventHandler<DeleteTokenCompletedEventArgs> DeleteTokenCompleted;

        /// <summary>
        /// Stores a card; the reply holds the card with its new token and the response.
        /// </summary>
        public void AddTokenAsync(string username, string password, string merchantNumber, TokenRequest tokenRequest)
        {
            Invoke("AddToken", new (string, object)[] { ("username", username), ("password", password), ("merchantNumber", merchantNumber), ("tokenRequest", tokenRequest) },
                new[] { ("AddTokenResult", typeof(DVToken)), ("response", typeof(ServiceResponse)) },
                (results, error) => AddTokenCompleted?.Invoke(this, new AddTokenCompletedEventArgs(results, error, false, null)));
        }

        /// <summary>
        /// Looks for stored cards; only the response is read from the reply.
        /// </summary>
        public void SearchTokensAsync(string username, string password, string merchantNumber, TokenSearch tokenSearch)
        {
            Invoke("SearchTokens", new (string, object)[] { ("username", username), ("password", password), ("merchantNumber", merchantNumber), ("tokenSearch", tokenSearch) },
                new[] { ("response", typeof(ServiceResponse)) },
                (results, error) => SearchTokensCompleted?.Invoke(this, new SearchTokensCompletedEventArgs(results, error, false, null)));
        }

        /// <summary>
        /// Deletes a stored card; the reply's result is the response.
        /// </summary>
        public void DeleteTokenAsync(string username, string password, string merchantNumber, string token)
        {
            Invoke("DeleteToken", new (string, object)[] { ("username", username), ("password", password), ("merchantNumber", merchantNumber), ("token", token) },
                new[] { ("DeleteTokenResult", typeof(ServiceResponse)) },
                (results, error) => DeleteTokenCompleted?.Invoke(this, new DeleteTokenCompletedEventArgs(results, error, false, null)));
        }

        /// <summary>
        /// Posts the operation with its parameters, reads the named parts of the
        /// &lt;operation&gt;Response element (null where a part is absent) and hands them, or the
        /// error, to completed on the context the call was made on.
        /// </summary>
        private async void Invoke(string operation, (string Name, object Value)[] parameters, (string Name, Type Type)[] parts, Action<object[], Exception> completed)
        {
            AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            object[] results = null;
            Exception error = null;
            try
            {
                var envelope = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(envelope, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                    writer.WriteStartElement("soap", "Body", SoapNamespace);
                    writer.WriteStartElement(operation, ServiceNamespace);
                    foreach (var (name, value) in parameters)
                    {
                        if (value is string || value == null)
                        {
                            writer.WriteElementString(name, ServiceNamespace, (string)value);
                        }
                        else
                        {
                            new XmlSerializer(value.GetType(), new XmlRootAttribute(name) { Namespace = ServiceNamespace }).Serialize(writer, value);
                        }
                    }
                    writer.WriteEndDocument();
                }

                var request = new HttpRequestMessage(HttpMethod.Post, Url)
                {
                    Content = new StringContent(envelope.ToString(), Encoding.UTF8, "text/xml")
                };
                request.Headers.Add("SOAPAction", $"\"{ServiceNamespace}/{operation}\"");
                HttpResponseMessage reply = await _httpClient.SendAsync(request).ConfigureAwait(false);
                reply.EnsureSuccessStatusCode();

                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(await reply.Content.ReadAsStringAsync().ConfigureAwait(false));
                XmlNode answer = document.GetElementsByTagName(operation + "Response", ServiceNamespace)[0];
                results = parts.Select(part =>
                {
                    XmlNode node = answer?[part.Name, ServiceNamespace];
                    return node == null ? null : new XmlSerializer(part.Type, new XmlRootAttribute(part.Name) { Namespace = ServiceNamespace }).Deserialize(new XmlNodeReader(node));
                }).ToArray();
            }
            catch (Exception exception)
            {
                error = exception;
            }
            asyncOperation.PostOperationCompleted(state => completed(results, error), null);
        }
    }
}
