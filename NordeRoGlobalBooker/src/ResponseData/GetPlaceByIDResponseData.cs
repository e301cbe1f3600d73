/*
 * Returns a place's name with its list of data fields.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetPlaceByIDResponseData
    {
        public string PlaceName { get; set; }
        public IList<DataField> DataFields { get; set; }
    }
}
