/*
 * Returns only the Message inherited from MessageResponse.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class CreateAppRatingResponseData : MessageResponse
    {
    }
}
