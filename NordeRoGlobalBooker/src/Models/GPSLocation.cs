using Android.Gms.Location;
using Android.Locations;
using Android.Runtime;
using NordeRo.GlobalBooker.Helpers;
using System;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Marked serialisable so a position can be stored or passed whole. Decimal keeps the values
    /// exact after they are copied in from double.
    /// </summary>
    [Serializable]
    public class GPSLocation
    {
        //
        // Summary:
        //     Gets or sets the latitude.
        //
        // Value:
        //     The latitude.
        public decimal Latitude { get; set; }

        //
        // Summary:
        //     Gets or sets the longitude.
        //
        // Value:
        //     The longitude.
        public decimal Longitude { get; set; }

        //
        // Summary:
        //     Gets or sets the horizontal accuracy metres.
        //
        // Value:
        //     The horizontal accuracy metres.
        public decimal HorizontalAccuracyMetres { get; set; }
    }
}
