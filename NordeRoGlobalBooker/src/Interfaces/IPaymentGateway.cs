/*
 * Payment gateway card operations, each reporting through a callback: AddCard returns a string,
 * RemoveCard a success flag and CheckCard two flags. The properties hold the gateway card's
 * enabled state, name and maximum length.
 */
using System;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IPaymentGateway
    {
        bool GatewayCardEnabled { get; set; }
        string GatewayCardName { get; set; }
        int GatewayCardMaxLength { get; set; }
        void AddCard(Object cardDetails, Object addressDetails, Action<string> callbackAction);
        void CheckCard(string token, PaymentGatewaySettings gatewaySettings, Action<bool, bool> callbackAction);
        void RemoveCard(string token, Action<bool> callbackAction);
    }
}
