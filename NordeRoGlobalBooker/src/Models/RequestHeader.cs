/*
 * Snapshots request metadata at construction: the device id, session token and location
 * availability from the shared GlobalBookerModel.Instance, plus the current time and a new
 * GEOStatus. The properties are get-only, so a later model change needs a new header.
 */
using System;
namespace NordeRo.GlobalBooker.Models
{
    public class RequestHeader
    {
        public string DeviceID { get; }
        public DateTime DeviceTimeUTC { get; }
        public string LoginSessionToken { get; }
        public bool IsGPSValid { get; }
        public GEOStatus GEOStatus { get; }

        public RequestHeader()
        {
            var globalBooker = GlobalBookerModel.Instance;
            DeviceID = globalBooker.DeviceID;
            LoginSessionToken = globalBooker.LoginSessionToken;
            DeviceTimeUTC = DateTime.Now;
            IsGPSValid = globalBooker.IsLocationAvailable;
            GEOStatus = new GEOStatus();
        }
    }
}
