/*
 * Writes the dictionary's first key and value to the Android debug log, then sends the whole
 * dictionary as an App Center Analytics event. An empty dictionary throws at ElementAt(0) before
 * the event is tracked.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Microsoft.AppCenter.Analytics;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Managers
{
    public class LoggingManager
    {
        public static void Log(IDictionary<string, string> data)
        {
            Android.Util.Log.Debug("WhiteLabel", $"{data.Keys.ElementAt(0)} - {data.Values.ElementAt(0)}");
            Analytics.TrackEvent(GlobalBookerModel.Instance.LogEventName, data);
        }
    }
}
