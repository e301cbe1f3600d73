/*
 * Has nothing beyond LoginResponseData, its session token and its base fields.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class OpenAuthLoginResponseData : LoginResponseData
    {

    }
}
