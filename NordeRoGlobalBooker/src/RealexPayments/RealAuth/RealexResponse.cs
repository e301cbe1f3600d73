using System;

namespace RealexPayments.RealAuth
{
    // The following classes are used to handle transaction responses from Realex Payments
    public class RealexResponse
    {

        // Constructor
        public RealexResponse(string responseXML)
        {

            // responseXML is the response. 
            // Create a RealexResponse instance,
            // then use the Result props to determine what's happened

            ResponseDoc = new System.Xml.XmlDocument();
            // Leaving the resolver null stops DTDs and external entities in the reply from being
            // fetched.
            ResponseDoc.XmlResolver = null;
            // Malformed XML throws here. A missing result or message element then fails on null,
            // and a non-numeric result makes ToInt32 throw.
            ResponseDoc.LoadXml(responseXML);

            // Set the result code
            ResultCode = Convert.ToInt32(ResponseDoc.GetElementsByTagName("result")[0].InnerText);

            // Set the result message
            ResultMessage = ResponseDoc.GetElementsByTagName("message")[0].InnerText;
        }

        // This contains the result code from the response
        public int ResultCode { get; private set; }

        // This will contain the message from the extended response
        public string ResultMessage { get; private set; }

        // Exposes the entire response to the caller
        public System.Xml.XmlDocument ResponseDoc { get; private set; }
    }
}
