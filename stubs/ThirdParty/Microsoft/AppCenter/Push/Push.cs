using System;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Push
{
    /// <summary>
    /// Stand-in for App Center push: it keeps the enabled switch and never receives a
    /// notification.
    /// </summary>
    public static class Push
    {
        private static bool _enabled = true;

        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        public static void EnableFirebaseAnalytics()
        {
        }

        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(_enabled);
        }

        public static Task SetEnabledAsync(bool enabled)
        {
            _enabled = enabled;
            return Task.CompletedTask;
        }
    }
}
