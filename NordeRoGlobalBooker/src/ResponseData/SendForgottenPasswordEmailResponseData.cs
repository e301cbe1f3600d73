/*
 * Adds how the forgotten-password notice was sent to the Message.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class SendForgottenPasswordEmailResponseData : MessageResponse
    {
        public ForgottenPasswordNotificationType NotificationType { get; set; }
    }
}
