using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Push
{
    /// <summary>
    /// Stand-in for the details of a received push notification.
    /// </summary>
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public IDictionary<string, string> CustomData { get; set; }
    }
}
