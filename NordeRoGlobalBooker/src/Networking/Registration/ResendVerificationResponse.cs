/*
 * Decodes the JSON reply to ResendVerificationRequest into Response, a
 * ResendVerificationResponseData, and Header, which the base class's status members read.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class ResendVerificationResponse : WebAPIResponse
    {
        public ResendVerificationResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<ResendVerificationResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
