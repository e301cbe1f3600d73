/*
 * Defines a routing contract whose directions between pickup and destination reach the caller only
 * as a string passed to the callback.
 */
using NordeRo.GlobalBooker.Models;
using System;

namespace NordeRo.GlobalBooker.Networking.RoutingService
{
    public interface IRoutingService
    {
        void GetDirections(GEOLocation pickup, GEOLocation destination, Action<string> callbackAction);
    }
}
