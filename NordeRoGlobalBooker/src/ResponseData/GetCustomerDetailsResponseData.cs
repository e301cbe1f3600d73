/*
 * Returns Customer and Message inherited from CustomerMessageResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetCustomerDetailsResponseData : CustomerMessageResponse
    {
    }
}
