/*
 * Reports whether the logout took effect.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class LogoutResponseData
    {

        public bool LoggedOut { get; set; }

    }
}
