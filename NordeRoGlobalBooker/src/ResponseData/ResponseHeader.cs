/*
 * Holds a success flag, error text and code, and a list of messages.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class ResponseHeader
    {
        public bool Success { get; set; }
        public string ErrorText { get; set; }
        public int ErrorCode { get; set; }
        public string[] Messages { get; set; }
    }

}
