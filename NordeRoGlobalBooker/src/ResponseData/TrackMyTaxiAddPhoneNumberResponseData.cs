/*
 * Returns tracked mobile numbers in a stamped list held in a public field, plus a Message.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class TrackMyTaxiAddPhoneNumberResponseData : MessageResponse
    {
        public DataStampedResponse<List<TrackMyTaxiData>> MobileNumbers;
    }
}
