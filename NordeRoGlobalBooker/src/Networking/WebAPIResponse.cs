using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Networking
{
    /// <summary>
    /// A reply of the booking service. Subclasses decode the body into Response and Header; the
    /// status members read the header.
    /// </summary>
    public abstract class WebAPIResponse
    {
        protected WebAPIResponse(string responseJson)
        {
        }

        /// <summary>
        /// A raw reply has no envelope; that it arrived at all is its success.
        /// </summary>
        protected WebAPIResponse(byte[] responseBytes)
        {
            Header = new ResponseHeader { Success = true };
        }

        public object Response { get; protected set; }

        public ResponseHeader Header { get; protected set; }

        public bool Success => Header?.Success ?? false;

        public string ErrorMessage => Header?.ErrorText;

        public string[] Messages => Header?.Messages;

        public WebAPIResultCode Result => (WebAPIResultCode)(Header?.ErrorCode ?? 0);

        public string ResultText => Result.ToString();
    }
}
