/*
 * An empty class; verifying a mobile number returns no data fields.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class VerifyMobileResponseData
    {
    }
}
