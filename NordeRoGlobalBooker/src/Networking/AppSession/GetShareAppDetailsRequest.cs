/*
 * Builds an AppSession/GetShareAppDetails call with HttpMethod.Post, storing the given
 * ShareAppSettingsRequestData as RequestObject and passing null third.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
	public class GetShareAppDetailsRequest : WebAPIRequest
	{
		public GetShareAppDetailsRequest(RequestType requestType, ShareAppSettingsRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "GetShareAppDetails")
		{
			RequestObject = requestData;
		}
	}
}
