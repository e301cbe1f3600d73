/*
 * Hooks that take a WebAPIRequest: boolean checks for processing, retrying, accepting the response
 * and login, plus a failure callback.
 */
using NordeRo.GlobalBooker.Networking;

namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IWebAPIRequest
    {
        bool OnCheckCanProcessRequest(WebAPIRequest request);
        bool OnCheckCanRetryRequest(WebAPIRequest request);
        bool OnCanProcessResponse(WebAPIResponse response, WebAPIRequest request);
        bool OnCanProcessLogin(WebAPIRequest request);
        void OnFailWithError(WebAPIRequest request);
    }
}
