namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for a Facebook Graph reply.
    /// </summary>
    public class GraphResponse : Java.Lang.Object
    {
        public GraphResponse(Org.Json.JSONObject jsonObject)
        {
            JSONObject = jsonObject;
        }

        public Org.Json.JSONObject JSONObject { get; }
    }
}
