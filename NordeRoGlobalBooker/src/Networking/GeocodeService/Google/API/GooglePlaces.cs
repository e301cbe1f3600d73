/*
 * Static entry points that return the shared HttpEngine for each request and response pair.
 * Callers run place-details queries through Details and autocomplete queries through AutoComplete.
 */
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Request;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.AutoComplete.Response;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Places.Details;

namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API
{
	public class GooglePlaces
	{
		#region Properties

		/// <summary>
		/// Each getter returns the static instance field of its closed generic HttpEngine type, and
		/// C# gives every distinct pair of type arguments its own static field.
		/// </summary>
		public static HttpEngine<Places.Details.Request.PlacesDetailsRequest, Places.Details.Response.PlacesDetailsResponse> Details
		{
			get { return HttpEngine<Places.Details.Request.PlacesDetailsRequest, Places.Details.Response.PlacesDetailsResponse>.instance; }
		}

		public static HttpEngine<PlacesAutoCompleteRequest, PlacesAutoCompleteResponse> AutoComplete
		{
			get { return HttpEngine<PlacesAutoCompleteRequest, PlacesAutoCompleteResponse>.instance; }
		}

		#endregion
	}
}
