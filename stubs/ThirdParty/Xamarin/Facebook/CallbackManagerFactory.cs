namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's callback manager factory.
    /// </summary>
    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }
    }
}
