/*
 * Stores a latitude and longitude pair for Realm, with only the two coordinates serialized to
 * JSON. A value of -180 for both marks a location that was never set, and IsValidLocation reports
 * whether either coordinate differs from it.
 */
using System;

using Android.Gms.Maps.Model;

using Newtonsoft.Json;

using Realms;

namespace NordeRo.GlobalBooker.Models
{
	[Preserve(AllMembers = true)]
	[JsonObject(MemberSerialization.OptIn)]
	public class GEOLocation : RealmObject, ICloneable
	{
		[Preserve]
		public GEOLocation()
		{
			Latitude = -180;
			Longitude = -180;
		}

		public GEOLocation(LatLng latLng)
		{
			if (latLng == null)
			{
				Latitude = -180;
				Longitude = -180;

				return;
			}

			Latitude = latLng.Latitude;
			Longitude = latLng.Longitude;
		}

		#region Properties
		[Preserve]
		public int ParentHash { get; set; }

		[JsonProperty]
		[Preserve]
		public double Latitude { get; set; }

		[JsonProperty]
		[Preserve]
		public double Longitude { get; set; }
		#endregion

		public object Clone()
		{
			return new GEOLocation{Latitude = Latitude, Longitude = Longitude};
		}

        public bool IsValidLocation()
		{
			// True unless both coordinates equal -180: (-180, 10) counts as valid, (-180, -180)
			// does not.
			return (Math.Abs(Latitude - -180) > 0) || (Math.Abs(Longitude - -180) > 0);
		}
	}
}
