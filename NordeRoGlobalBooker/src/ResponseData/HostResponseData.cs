/*
 * Adds an updated default host URL, an integer threshold in kilometres and stamped home system
 * boundaries to the ServiceBase base.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class HostResponseData : ServiceBase
    {
        #region Public Properties

        public string UpdatedDefaultHostURL { get; set; }

        public int HostThresholdKm { get; set; }

        public DataStampedResponse<List<GEOLocation>> HomeSystemBoundaries { get; set; }
        #endregion
    }
}
