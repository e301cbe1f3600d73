using System;
using System.Collections.Generic;
using System.Linq;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.CustomerApp;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.LORRIRIA
{
    /// <summary>
    /// Looks addresses up in the home booking system's address database, through the booking
    /// web API at the home host.
    /// </summary>
    public class LORRIRIAGeocodeAddressService : IGeocodeService
    {
        /// <summary>
        /// The addresses of the last search, so a chosen one can be found again by its PlaceIDEx.
        /// </summary>
        private List<Address> _lastAddresses = new List<Address>();

        /// <summary>
        /// The callback gets null when no address is known near the point or the request fails.
        /// </summary>
        public void ReverseGeocode(GEOLocation location, Action<Address> callbackAction)
        {
            var request = new LatLongToAddressRequest(RequestType.HostHome, new LatLongToAddressRequestData { GeoLocation = location }) { Delegate = GlobalBookerModel.Instance };
            request.OnSuccess += (apiRequest, response) => callbackAction?.Invoke(response.Success ? (response.Response as LatLongToAddressResponseData)?.Address : null);
            request.OnFailed += apiRequest => callbackAction?.Invoke(null);
            request.Execute();
        }

        /// <summary>
        /// The callback gets the matching addresses, possibly none, once the server has answered;
        /// it is not called when the search fails.
        /// </summary>
        public void RetrievePlace(string searchText, LocationType locationType, Action<List<dynamic>> callbackAction)
        {
            var requestData = new AddressLookupRequestData { SearchText = searchText, UseLORRIRIACityDatabase = true };
            var request = new AddressLookupRequest(RequestType.HostHome, requestData) { Delegate = GlobalBookerModel.Instance };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (!response.Success)
                    return;
                _lastAddresses = (response.Response as AddressLookupResponseData)?.Addresses ?? new List<Address>();
                callbackAction?.Invoke(_lastAddresses.Cast<dynamic>().ToList());
            };
            request.Execute();
        }

        /// <summary>
        /// Resolves an address found by RetrievePlace (given by its PlaceIDEx) to a full address
        /// with coordinates, by its full text. The callback gets null when it is not found.
        /// </summary>
        public void RetrievePlaceDetail(string placeID, Action<Address> callbackAction)
        {
            var address = _lastAddresses.FirstOrDefault(found => found.PlaceIDEx == placeID);
            var request = new LatLongForAddressRequest(RequestType.HostHome, new LatLongForAddressRequestData { Address = address?.FullTextAddress ?? placeID }) { Delegate = GlobalBookerModel.Instance };
            request.OnSuccess += (apiRequest, response) => callbackAction?.Invoke(response.Success ? (response.Response as LatLongForAddressResponseData)?.Address : null);
            request.OnFailed += apiRequest => callbackAction?.Invoke(null);
            request.Execute();
        }
    }
}
