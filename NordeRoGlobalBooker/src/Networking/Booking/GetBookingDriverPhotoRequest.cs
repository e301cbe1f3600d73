/*
 * Asks the Booking controller's GetBookingDriverPhoto action, by POST with the booking's id, for
 * photo bytes that are kept raw rather than parsed as JSON.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;


using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class GetBookingDriverPhotoRequest : WebAPIRequest
    {
        public GetBookingDriverPhotoRequest(Models.RequestType requestType,
                                    GetBookingDriverPhotoRequestData requestData) :
            base(requestType, "Booking", requestData?.Identifier?.Identifier, HttpMethod.Post, "GetBookingDriverPhoto")
        {
            this.RequestObject = requestData;
        }
    }


    public class GetBookingDriverPhotoResponse : WebAPIResponse
    {
        /// <summary>
        /// The bytes become Response unchanged and no Header is set, unlike the JSON-backed
        /// responses beside it.
        /// </summary>
        public GetBookingDriverPhotoResponse(byte[] responseBytes) :
            base(responseBytes)
        {
            this.Response = responseBytes;
        }
    }
}
