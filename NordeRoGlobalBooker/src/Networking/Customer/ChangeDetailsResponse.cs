/*
 * The change-details reply is read with the same payload type as customer details,
 * AppResponse<GetCustomerDetailsResponseData>; its Data fills Response and its Header fills
 * Header.
 */
using NordeRo.GlobalBooker.ResponseData;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Networking.Customer
{
    public class ChangeDetailsResponse : WebAPIResponse
    {
        public ChangeDetailsResponse(string responseJson) : base(responseJson)
        {
            var response = JsonConvert.DeserializeObject<AppResponse<GetCustomerDetailsResponseData>>(responseJson);
            Response = response.Data;
            Header = response.Header;
        }
    }
}
