using Android.App;
using Android.OS;

namespace Card.IO
{
    /// <summary>
    /// Stand-in for card.io's camera scan screen: there is no camera, so it closes at once with no
    /// card.
    /// </summary>
    public class CardIOActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetResult(Result.Canceled);
            Finish();
        }
    }
}
