/*
 * Returns remarks data wrapped in a DataStampedResponse.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class RemarksResponseData
    {
        public DataStampedResponse<RemarksData> Remarks { get; set; }

    }
}
