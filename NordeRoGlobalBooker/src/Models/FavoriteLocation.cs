/*
 * A saved place that Json.NET reads and writes only through members marked JsonProperty, because
 * serialization is opt-in. Clone and Update copy fields into new or existing instances, and
 * equality and hashing look only at Identifier and Name.
 */
using System;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models {
    [JsonObject(MemberSerialization.OptIn)]
    public class FavoriteLocation : ICloneable, IEquatable<FavoriteLocation> {

        public FavoriteLocation() {}

        [JsonProperty]
        public bool IsHome { get; set; }

        [JsonProperty]
        public string Identifier { get; set; }

        [JsonProperty]
        public string Name { get; set; }

		[JsonProperty]
		public Address Address { get; set; }
		
		[JsonProperty]
		public int? PlaceID { get; set; }

		public object Clone() {
            var favoriteLocation = new FavoriteLocation();

            favoriteLocation.Identifier = this.Identifier?.Clone() as string;
            favoriteLocation.Name = this.Name?.Clone() as string;
            favoriteLocation.Address = this.Address?.Clone() as Address;
            favoriteLocation.PlaceID = this.PlaceID;
            favoriteLocation.IsHome = this.IsHome;

            return favoriteLocation;
        }

        /// <summary>
        /// A null argument is ignored. IsHome is left unchanged here, while Clone does copy it.
        /// </summary>
        public void Update(FavoriteLocation favoriteLocation) {
            if (favoriteLocation == null) return;

            this.Identifier = favoriteLocation.Identifier?.Clone() as string;
            this.Name = favoriteLocation.Name?.Clone() as string;
            this.Address = favoriteLocation.Address?.Clone() as Address;
            this.PlaceID = favoriteLocation.PlaceID;
        }
        /// <summary>
        /// Uses ordinal string comparison of Identifier and Name only. Two locations with the same
        /// id and name but different addresses, PlaceID or IsHome count as equal.
        /// </summary>
        public bool Equals(FavoriteLocation other) {
            return string.Equals(this.Identifier, other.Identifier) && string.Equals(this.Name, other.Name);
        }
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (object.ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((FavoriteLocation) obj);
        }
        public override int GetHashCode() {
            unchecked {
                int hashCode = (this.Identifier != null ? this.Identifier.GetHashCode() : 0);
                // Hashes the same two fields as Equals, so equal locations hash alike. 397 spreads
                // the first hash, and unchecked lets the multiply wrap on overflow.
                hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
		return hashCode;
            }
        }
    }

	
}
