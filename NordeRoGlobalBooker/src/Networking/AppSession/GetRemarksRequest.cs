/*
 * Builds an AppSession/GetRemarks call with HttpMethod.Post, carrying the given RemarksRequestData
 * as RequestObject and null as the third base argument.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.RequestData;
using System.Net.Http;

namespace NordeRo.GlobalBooker.Networking.AppSession
{
    public class GetRemarksRequest : WebAPIRequest
    {
        public GetRemarksRequest(RequestType requestType, RemarksRequestData requestData) : base(requestType, "AppSession", null, HttpMethod.Post, "GetRemarks")
        {
            RequestObject = requestData;
        }
    }
}
