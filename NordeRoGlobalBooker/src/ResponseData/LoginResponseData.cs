/*
 * Adds a session token to the CustomerConfiguration base.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class LoginResponseData : CustomerConfiguration
    {
        public string SessionToken { get; set; }
    }
}
