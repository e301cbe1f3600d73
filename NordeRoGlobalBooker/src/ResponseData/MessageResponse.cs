/*
 * Base reply holding a single message string; many response classes inherit it.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class MessageResponse
    {

        public string Message { get; set; }
    }
}
