/*
 * Unlike the other replies here, the payload is deserialized straight into the ShareAppSettings
 * model inside the AppResponse envelope. Data and Header are then copied out.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
	public class GetShareAppDetailsResponse : WebAPIResponse
	{
		public GetShareAppDetailsResponse(string responseJson) : base(responseJson)
		{
			var response = JsonConvert.DeserializeObject<AppResponse<ShareAppSettings>>(responseJson);
			Response = response.Data;
			Header = response.Header;
		}
	}
}
