/*
 * Adds the customer's details to the Message from MessageResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class CustomerMessageResponse : MessageResponse
    {
        public CustomerDetails Customer { get; set; }
    }
}
