/*
 * Decodes the JSON reply to ConfirmMobileVerificationCodeRequest into Response and Header for
 * WebAPIRequest.Send, which picks this class by its name.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Registration
{
    public class ConfirmMobileVerificationCodeResponse : WebAPIResponse
    {
        public ConfirmMobileVerificationCodeResponse(string responseJson) : base(responseJson)
        {
            // ResponseData qualifies the data type, which shares this class's name.
            var response = JsonConvert.DeserializeObject<AppResponse<ResponseData.ConfirmMobileVerificationCodeResponse>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
