/*
 * Base class for JSON responses from the Places web service. Newtonsoft fills status, error
 * message and attributions by their JSON names, while RawJson and RawQueryString have no JSON name
 * of their own.
 */
using System.Collections.Generic;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Common.Enums;
using NordeRo.GlobalBooker.Networking.GeocodeService.Google.API.Entities.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace NordeRo.GlobalBooker.Networking.GeocodeService.Google.API
{
	public  class BaseResponse:
        IResponse
	{
		public virtual string RawJson { get; set; }
	    public virtual string RawQueryString { get; set; }
        /// <summary>
        /// StringEnumConverter reads the status by its text name, and a response with no status
        /// leaves the nullable value null.
        /// </summary>
        [JsonProperty("status")]
		[JsonConverter(typeof (StringEnumConverter))]
		public virtual Status? Status { get; set; }
		[JsonProperty("error_message")]
		public virtual string ErrorMessage { get; set; }
		[JsonProperty("html_attributions")]
		public virtual IEnumerable<string> HtmlAttributions { get; set; }
    }
	
}
