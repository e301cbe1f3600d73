/*
 * Parses GetRemarks reply JSON into an AppResponse of RemarksResponseData, then takes Data as
 * Response and the envelope's Header as Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class GetRemarksResponse : WebAPIResponse
    {
        public GetRemarksResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<RemarksResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
