using System;
using System.Collections.Generic;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Networking.GeocodeService
{
    /// <summary>
    /// Address lookups; results arrive through callbacks.
    /// </summary>
    public interface IGeocodeService
    {
        /// <summary>
        /// The address at a point, or null.
        /// </summary>
        void ReverseGeocode(GEOLocation location, Action<Address> callbackAction);

        /// <summary>
        /// Places that match the text. The items are addresses or, for services that give only
        /// suggestions, objects with placeID, address, addressLine1 and addressLine2.
        /// </summary>
        void RetrievePlace(string searchText, LocationType locationType, Action<List<dynamic>> callbackAction);

        /// <summary>
        /// The full address of a place found by RetrievePlace.
        /// </summary>
        void RetrievePlaceDetail(string placeID, Action<Address> callbackAction);
    }
}
