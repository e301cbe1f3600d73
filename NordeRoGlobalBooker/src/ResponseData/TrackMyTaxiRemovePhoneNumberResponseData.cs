/*
 * Reuses the add-number reply shape: stamped mobile numbers and a Message.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class TrackMyTaxiRemovePhoneNumberResponseData : TrackMyTaxiAddPhoneNumberResponseData
    {
    }
}
