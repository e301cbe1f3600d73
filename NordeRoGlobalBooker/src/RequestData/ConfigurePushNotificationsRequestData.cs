/*
 * Holds a push notification instruction, target, environment, a context string and a third-party
 * device ID.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
    public class ConfigurePushNotificationsRequestData
    {
        public PushNotificationInstruction Instruction { get; set; }
        public PushTarget PushTarget { get; set; }
        public PushEnvironment PushEnvironment { get; set; }
        public string Context { get; set; }
        public string ThirdPartyDeviceID { get; set; }
    }
}
