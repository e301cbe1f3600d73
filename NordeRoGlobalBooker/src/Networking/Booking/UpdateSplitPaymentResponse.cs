/*
 * Parses the split-payment update reply as an AppResponse of UpdateSplitBookingResponseData, a
 * differently named payload type. Data is copied into Response and Header into Header.
 */
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Booking
{
    public class UpdateSplitPaymentResponse : WebAPIResponse
    {
        public UpdateSplitPaymentResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<UpdateSplitBookingResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
