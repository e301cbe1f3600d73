/*
 * Posts UpdateSplitBookingRequestData to the Booking controller's UpdateSplitPaymentRequest
 * action, passing no id.
 */
using System.Net.Http;

using NordeRo.GlobalBooker.RequestData;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class UpdateSplitPaymentRequest : WebAPIRequest
    {
        public UpdateSplitPaymentRequest(Models.RequestType requestType,
                             UpdateSplitBookingRequestData requestData) :
            base(requestType, "Booking", null, HttpMethod.Post, "UpdateSplitPaymentRequest")
        {
            this.RequestObject = requestData;
        }
    }
}
