/*
 * Reports whether the verification was sent.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class ResendVerificationResponseData
    {
        public bool IsSent { get; set; }
    }
}
