using Android.OS;
using Android.Runtime;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for a Facebook Graph request. Only the "me" request exists; it answers at once
    /// with the current profile's id and names, and no email.
    /// </summary>
    public class GraphRequest : Java.Lang.Object
    {
        private readonly IGraphJSONObjectCallback _callback;

        private GraphRequest(IGraphJSONObjectCallback callback)
        {
            _callback = callback;
        }

        public interface IGraphJSONObjectCallback : IJavaObject
        {
            void OnCompleted(Org.Json.JSONObject p0, GraphResponse response);
        }

        public Bundle Parameters { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
        {
            return new GraphRequest(callback);
        }

        public void ExecuteAsync()
        {
            Profile profile = Profile.CurrentProfile;
            var json = new Org.Json.JSONObject();
            json.Put("id", profile?.Id);
            json.Put("first_name", profile?.FirstName);
            json.Put("last_name", profile?.LastName);
            _callback?.OnCompleted(json, new GraphResponse(json));
        }
    }
}
