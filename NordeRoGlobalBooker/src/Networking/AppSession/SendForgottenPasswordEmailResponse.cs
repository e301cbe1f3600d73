/*
 * Turns the SendForgottenPasswordEmail reply into an AppResponse of
 * SendForgottenPasswordEmailResponseData. It then copies the envelope's Data into Response and its
 * Header into Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class SendForgottenPasswordEmailResponse : WebAPIResponse
    {
        public SendForgottenPasswordEmailResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<SendForgottenPasswordEmailResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
