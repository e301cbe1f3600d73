/*
 * Names the stages of a customer's session, including signing in and out, registration and the
 * ways a sign-in can fail.
 */
namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Where the customer's session stands.
    /// </summary>
    public enum LoginState
    {
        LoggedIn,
        LoggedOut,
        LoggingIn,
        LoggingOut,
        OpenAuthLoggingIn,
        OpenAuthRegistrationRequired,
        InRegistration,
        Signup,
        InvalidUserNamePassword,
        InvalidEmailPassword,
        IsNotRegistered
    }
}
