/*
 * Turns map positions and search text into the app's address models using two sources: the Android
 * Geocoder for reverse lookup, and the Places web service for autocomplete suggestions and place
 * details. SetGeocodeClient must run before RetrievePlace, because autocomplete centres its search
 * on the stored bounds. The same SessionToken is sent with both autocomplete and details requests,
 * and it is reset to empty once a detail result is being built. Results reach callers only through
 * callback actions from async void methods, so exceptions are caught inside each method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Location.Places;
using Android.Gms.Maps.Model;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Enums;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Request;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Request;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Response;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google
{
    public class GoogleGeocodeAddressService : IGeocodeService
    {
        private GeoDataClient _client;
        /// <summary>
        /// Its centre becomes the autocomplete search origin. It stays null until SetGeocodeClient
        /// assigns it.
        /// </summary>
        private LatLngBounds _bounds;
        

        /// <summary>
        /// Asks the platform Geocoder for at most one address at the coordinates and converts the
        /// first one. The callback gets null when the list is null or empty, because
        /// GetLocationFromGeoCoder returns null for a missing address, or when the lookup throws.
        /// </summary>
        public async void ReverseGeocode(Models.GEOLocation location, Action<Models.Address> callbackAction)
        {
            var geocoder = new Android.Locations.Geocoder(Android.App.Application.Context);

            Models.Address address = null;

            try
            {
                var addressList = await geocoder.GetFromLocationAsync(location.Latitude, location.Longitude, maxResults: 1);

                if (addressList != null)
                {
                    address = GetLocationFromGeoCoder(addressList.FirstOrDefault());
                }

                callbackAction?.Invoke(address);
            }
            catch (Exception e)
            {
                callbackAction?.Invoke(null);
            }
        }


        /// <summary>
        /// Must be called before RetrievePlace, which reads the centre of these bounds while
        /// building its request.
        /// </summary>
        public void SetGeocodeClient(GeoDataClient client, LatLngBounds bounds)
        {
            _client = client;
            _bounds = bounds;
        }

        /// <summary>
        /// Builds an autocomplete request with a radius of 500000 around the bounds' centre, with
        /// Strictbounds set. Each prediction becomes an ExpandoObject with placeID, address,
        /// addressLine1 and addressLine2 members, which callers read dynamically.
        /// </summary>
        public async void RetrievePlace(string searchText, Models.LocationType locationType,
            Action<List<dynamic>> callbackAction)
        {
            var request = new PlacesAutoCompleteRequest
            {
                Key = Models.GlobalBookerModel.Instance.RemoteSettings.PlacesLookupKey,
                Input = searchText,
                SessionToken = SessionToken,
                Strictbounds = true,
                Radius = 500000,
                Location = new NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Location()
                {
                    Latitude = _bounds.Center.Latitude,
                    Longitude = _bounds.Center.Longitude
                }
            };

            try
            {
                var response = await GooglePlaces.AutoComplete.QueryAsync(request);
                // The callback runs only when at least one prediction came back. A null response,
                // no predictions or an exception leave it uncalled, so callers never receive an
                // empty list.
                if (response != null && response.Predictions?.Count() > 0)
                {
                    List<dynamic> mResultList = new List<dynamic>();
                    
                    foreach (var p in response?.Predictions)
                    {
                        dynamic placeBooked = new System.Dynamic.ExpandoObject();
                        placeBooked.placeID = p.PlaceId?.Clone()?.ToString();
                        // The address is the ToString of the structured-formatting object itself,
                        // so its text depends on that type's ToString.
                        placeBooked.address = p.StructuredFormatting?.ToString();
                        placeBooked.addressLine1 = p.StructuredFormatting?.MainText?.Clone()?.ToString();
                        placeBooked.addressLine2 = p.StructuredFormatting?.SecondaryText?.Clone()?.ToString();
                        mResultList.Add(placeBooked);
                    }

                    callbackAction?.Invoke(mResultList);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

        }

        /// <summary>
        /// The same value goes into both autocomplete and details requests. RetrievePlaceDetail
        /// clears it once a result arrives.
        /// </summary>
        public string SessionToken { get; set; } = string.Empty;

        public bool IsHome { get; set; } = false;

        /// <summary>
        /// The callback runs when the response has no error message and carries a result. It
        /// gets null if the query fails or building the address throws.
        /// </summary>
        public async void RetrievePlaceDetail(string placeID, Action<Models.Address> callbackAction)
        {
            // Requests only the Basic field set for the chosen place.
            var request = new PlacesDetailsRequest
            {
                SessionToken = SessionToken,
                Key = Models.GlobalBookerModel.Instance.RemoteSettings.PlacesLookupKey,
                PlaceId = placeID,
                Fields = NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details.Request.Enums.FieldTypes.Basic
            };

            PlacesDetailsResponse response;
            try
            {
                response = await GooglePlaces.Details.QueryAsync(request);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                callbackAction?.Invoke(null);
                return;
            }

            // A non-blank error message or a missing Result ends the method without calling the
            // callback at all.
            if (string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {

                if (response?.Result != null)
                {
                    try
                    {
                        // Clearing the token here means later requests start with an empty token
                        // rather than the one just used for this detail lookup.
                        SessionToken = String.Empty;

                        Models.Address locationBooked = new Models.Address();
                        locationBooked.FullTextAddress = response.Result.FormattedAddress;
                        var name = response.Result.Name;
                        var premise = string.Empty;
                        if (response?.Result?.AddressComponents != null)
                        {
                            // A component fills only the first field in this chain whose type it
                            // contains, so a component tagged with several types sets one field. A
                            // later component of the same type overwrites an earlier one.
                            foreach (var a in response.Result.AddressComponents)
                            {
                                if (a?.Types?.Contains(AddressComponentType.Premise) == true)
                                {
                                    premise = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Subpremise) == true)
                                {
                                    locationBooked.Unit = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Street_Number) == true)
                                {
                                    locationBooked.Number = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Route) == true)
                                {
                                    locationBooked.StreetName = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Locality) == true)
                                {
                                    locationBooked.Locality1 = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Sublocality) == true)
                                {
                                    locationBooked.Locality2 = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Administrative_Area_Level_1) == true)
                                {
                                    locationBooked.AdminLevel1 = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Administrative_Area_Level_2) == true)
                                {
                                    locationBooked.AdminLevel2 = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Country) == true)
                                {
                                    locationBooked.Country = a?.ShortName;
                                }
                                else if (a?.Types?.Contains(AddressComponentType.Postal_Code) == true)
                                {
                                    locationBooked.PostCode = a?.ShortName;
                                }
                            }
                        }

                        // The place name becomes Place only when it is not already part of the
                        // formatted address. For example, the name "Central Station" with the
                        // address "1 Main St, Town" sets Place, but the name "1 Main St" does not.
                        // A blank name or a null formatted address falls through to the premise
                        // short name instead.
                        if (!string.IsNullOrWhiteSpace(name) && response?.Result?.FormattedAddress?.Contains(name) == false)
                        {
                            locationBooked.Place = name;
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(premise) && string.IsNullOrWhiteSpace(locationBooked.Place))
                            {
                                locationBooked.Place = premise;
                            }
                        }

                        // Casting the nullable coordinates to double throws when the geometry or
                        // location is missing, and the catch below then turns that into a null
                        // callback.
                        locationBooked.GEOLocation = new Models.GEOLocation()
                        {
                            Latitude = (double) response.Result?.Geometry?.Location?.Latitude,
                            Longitude = (double) response.Result?.Geometry?.Location?.Longitude
                        };
                        callbackAction?.Invoke(locationBooked);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        callbackAction?.Invoke(null);
                    }
                }
            }

        }

        /// <summary>
        /// Copies an Android address into the app model, returning null for a null input.
        /// </summary>
        private Models.Address GetLocationFromGeoCoder(Android.Locations.Address address)
        {
            if (address == null) return null;

            Models.Address result = new Models.Address();

            if (!string.IsNullOrWhiteSpace(address.FeatureName)) {
                result.Place = address.FeatureName;
            }

            result.FullTextAddress = "";
            for (var i = 0; i <= address.MaxAddressLineIndex; i++)
            {
                if (result.FullTextAddress.Length == 0)
                {
                    result.FullTextAddress = address.GetAddressLine(i);
                } else
                {
                    result.FullTextAddress = result.FullTextAddress + ", " + address.GetAddressLine(i);
                }
                
            }


            result.Number = address.SubThoroughfare;
            // When FeatureName is exactly the house number, Place is cleared so the number is not
            // repeated as a place name. Two nulls also compare equal here, which sets Place to
            // empty.
            if (string.CompareOrdinal(result.Place, result.Number) == 0)
            {
                result.Place = string.Empty;
            }

            result.StreetName = address.Thoroughfare;

            result.Locality1 = address.Locality;
            result.Locality2 = address.SubLocality;
            result.AdminLevel1 = address.AdminArea;
            result.AdminLevel2 = address.SubAdminArea;
            result.Country = address.CountryName;
            result.PostCode = address.PostalCode;

            // The coordinates come from the returned Android address, which may differ from the
            // point that was queried.
            result.GEOLocation = new Models.GEOLocation()
            {
                Latitude = address.Latitude,
                Longitude = address.Longitude
            };
            return result;
        }
    }
}
