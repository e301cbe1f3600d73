/*
 * Carries an integer app rating with optional free-text comments.
 */
namespace NordeRo.GlobalBooker.RequestData
{
    public class CreateAppRatingRequestData
    {
        public int Rating { get; set; }
        public string Comments { get; set; }
    }
}
