/*
 * An empty class; a log call returns no data fields.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class LogResponseData
    {
    }
}
