/*
 * Holds a username with its current and new passwords for a password change.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class ChangePasswordRequestData
    {

        public string Username { get; set; }


        public string Password { get; set; }


        public string NewPassword { get; set; }
    }

}
