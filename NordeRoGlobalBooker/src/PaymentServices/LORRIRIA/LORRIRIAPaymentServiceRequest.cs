using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Net;

using System.Xml.Serialization;
using NordeRo.GlobalBooker.Models;


namespace NordeRo.GlobalBooker.PaymentServices.LORRIRIA
{
	/// <summary>
	/// Base for the payment gateway SOAP 1.2 requests. Each instance holds one envelope whose
	/// request element already carries the serialised GPS location. Subclasses add their own nodes
	/// under RequestElement.
	/// </summary>
	public class LORRIRIAPaymentServiceRequest
	{
		// Properties
		public XmlDocument RequestDoc { get; set; }
		public XmlElement RequestElement { get; set; }
		public RequestType ReqType { get; set; }
		public GPSLocation GPSLocation { get; set; }

		//Constructor
		public LORRIRIAPaymentServiceRequest (GPSLocation location)
		{
			// Setup Request
			RequestDoc = new XmlDocument ();
			GPSLocation = location;
			RequestDoc.LoadXml (@"<soap12:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap12=""http://www.w3.org/2003/05/soap-envelope""><soap12:Body></soap12:Body> </soap12:Envelope>");

			// Find Body Tag
			XmlNode soapBody = RequestDoc.GetElementsByTagName ("soap12:Body").Item (0);

			// Get which request is being called
			ReqType = this.GetType () == typeof(CreateRCCIRequest) ? RequestType.CreateRCCI : RequestType.ValidateRCCI;
			// Only CreateRCCIRequest yields CreateRCCI. Every other subclass, and the base class
			// itself, is treated as ValidateRCCI.
			XmlElement serviceReqType = RequestDoc.CreateElement ( ReqType == RequestType.CreateRCCI ? "CreateRCCI":"ValidateRCCI");

			// Add Namespace attribute to service reference
			XmlAttribute attr = RequestDoc.CreateAttribute ("xmlns");
			// The operation element carries this default namespace. Child elements created later
			// without a namespace are not placed in it by this code.
			attr.Value = "http://schemas.dispatchvendor.example/external/2.26.0/PaymentGatewayCreditCardService";
			serviceReqType.Attributes.Append (attr);

			// Add Service reference node to the SoapBody
			soapBody.AppendChild (serviceReqType);

			// Add Request element node
			RequestElement = RequestDoc.CreateElement ("request");
			serviceReqType.AppendChild (RequestElement);

			// Serialise GPS Location object
			string xml = this.Serialize <GPSLocation> (GPSLocation);

			// Convert gpslocation xml to xml element
			XmlDocumentFragment xmlFrag = RequestDoc.CreateDocumentFragment ();
			// The serialised fragment has no XML declaration and no namespace declarations, so it
			// can be parsed into this document. A null location leaves xml null.
			xmlFrag.InnerXml = xml;

            // Only the first top-level node is appended. If serialisation produced nothing, the
            // request is sent without a location.
            if (xmlFrag.FirstChild is XmlElement gpsLocationXmlElement)
                RequestElement.AppendChild(gpsLocationXmlElement);
		}

		// Enum
		public enum RequestType
		{
			CreateRCCI = 0,
			ValidateRCCI
		}

		public virtual void ConstructDoc ()
		{
		}

		/// <summary>
		/// Serialises the value and appends it under RequestElement; a null value adds nothing.
		/// </summary>
		protected void AppendToRequest<T> (T value)
		{
			if (value == null)
				return;
			XmlDocumentFragment xmlFrag = RequestDoc.CreateDocumentFragment ();
			xmlFrag.InnerXml = Serialize (value);
			RequestElement.AppendChild (xmlFrag);
		}
		public object SubmitRequest (string url)
		{
			// Convert request xml document to string
			string strRequest = RequestDoc.InnerXml;

			// Request Xml Document should be constructed form top down

			// Create webrequest
			ServicePointManager.SecurityProtocol = (SecurityProtocolType)SecurityProtocolType.Tls12;
			// The operation name doubles as the "op" query value, so enum member names must match
			// the service's operation names.
			HttpWebRequest request = (HttpWebRequest)WebRequest.CreateHttp (url + "?op=" + ReqType.ToString ());

			// Set content-type
			request.ContentType = "application/soap+xml; charset=utf-8";
			request.Timeout = 45000;

			request.Method = "POST";
			// Chunked sending means no Content-Length needs to be computed before writing.
			request.SendChunked = true;

			try {
				using (var requestStream = request.GetRequestStream ()) {
					using (var stream = new StreamWriter (requestStream)) {
						stream.Write (strRequest);
						stream.Flush ();
						stream.Close ();
					}
				}

				// Send and recieve - Just read until end of response and close connection
				HttpWebResponse response = (HttpWebResponse)request.GetResponse ();
				StreamReader reader = new StreamReader (response.GetResponseStream ());
				string result = reader.ReadToEnd ();
				reader.Close ();

				//constructor
				string currentClassName = this.GetType ().FullName;
				// The response type is found by naming convention: "Request" becomes "Response" in
				// the full type name, e.g. ValidateRCCIRequest becomes ValidateRCCIResponse. Every
				// "Request" in the namespace path is replaced too. Type.GetType only finds the
				// type if it is in the calling or core assembly.
				string responseClassName = currentClassName.Replace ("Request", "Response");	// Get class name of appropriate response class
				Type responseType = Type.GetType (responseClassName);							// Retrieve the response class from assembly
				Type[] paramTypes = new Type[] { typeof(string) };								// Build param types to enable constructors with appropriate constructor method selected
				if (responseType != null) {
					// The response class must expose a public constructor taking one string, the
					// raw reply, or null is returned.
					System.Reflection.ConstructorInfo paramsConstructor = responseType.GetConstructor (paramTypes);	// Supplied params are a string type
					if (paramsConstructor != null) {
						string[] constructorParams = { result };									// Build param list to delegate to constructor
						return paramsConstructor.Invoke (constructorParams);						// Call constructor
					}
				}
			} catch (Exception)
			{
				// Network, HTTP-status and XML-parse failures all come back as null, the same as a
				// missing response class. Callers cannot tell them apart.
				return null;
			}
			return null;
		}

		public string Serialize<T> (T value)
		{
			if (value == null) {
				return null;
			}

			// Removed unnecessary namespace attributes being added to xml object
			XmlSerializerNamespaces emptyNamepsaces = new XmlSerializerNamespaces ();
			// Mapping the empty prefix to the empty namespace stops the serializer adding its xsi
			// and xsd declarations to the root element.
			emptyNamepsaces.Add ("", "");

			var serializer = new XmlSerializer (typeof(T));

			var settings = new XmlWriterSettings
			{
				Encoding = new UnicodeEncoding (false, false), // no BOM in a .NET string
				Indent = false,
				OmitXmlDeclaration = true
			};

			using (var textWriter = new StringWriter ()) {
				using (XmlWriter xmlWriter = XmlWriter.Create (textWriter, settings)) {

					// Pass empty namespaces object
					serializer.Serialize (xmlWriter, value, emptyNamepsaces);
				}
				return textWriter.ToString ();
			}
		}
	}
}
