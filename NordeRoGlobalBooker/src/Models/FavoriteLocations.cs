/*
 * Keeps separate home and roaming favorite lists, each paired with the data stamp from its last
 * sync response. The constructor and Update read a DataStampedResponse and fill the home or
 * roaming slot chosen by isHome. They do so only when the response reports InSync as No; any other
 * code leaves the fields as they were. Favorites merges both lists for reading.
 */
using System.Collections.Generic;
using System.Linq;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models {
    public class FavoriteLocations {

        public string HomeFavoriteDataStamp { get; set; }

        public List<FavoriteLocation> HomeFavorites { get; set; }

        public string RoamingFavoriteDataStamp { get; set; }

        public List<FavoriteLocation> RoamingFavorites { get; set; }

        [JsonIgnore]
        public List<FavoriteLocation> Favorites => this.RoamingFavorites == null ? this.HomeFavorites : this.HomeFavorites == null ? this.RoamingFavorites : this.HomeFavorites.Union(this.RoamingFavorites).ToList();

        public FavoriteLocations() { }

        public FavoriteLocations(DataStampedResponse<List<FavoriteLocation>> favorites, bool isHome) {

            if (favorites.InSync == DataStampedResponse<List<FavoriteLocation>>.InSyncCode.No) {

                if (isHome){
					this.HomeFavoriteDataStamp = favorites.DataStamp?.Clone() as string;
					this.HomeFavorites = favorites?.Data;
				}
                else {
					this.RoamingFavoriteDataStamp = favorites.DataStamp?.Clone() as string;
					this.RoamingFavorites = favorites?.Data;
				}
            }

        }
        public void Update(DataStampedResponse<List<FavoriteLocation>> favorites, bool isHome) {

            // Same rule as the constructor, but existing values survive when the response is in
            // sync.
            if (favorites.InSync == DataStampedResponse<List<FavoriteLocation>>.InSyncCode.No){

                if (isHome) {
					this.HomeFavoriteDataStamp = favorites.DataStamp?.Clone() as string;
					this.HomeFavorites = favorites?.Data;
				}
                else {
					this.RoamingFavoriteDataStamp = favorites.DataStamp?.Clone() as string;
                    this.RoamingFavorites = favorites?.Data;
                }
            }

        }

    }
}
