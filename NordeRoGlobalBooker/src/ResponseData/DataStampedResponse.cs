/*
 * Wraps a value of any type with a data stamp and a sync code, so that a reply can pair its data
 * with the stamp the caller sent. The parameterless constructor lets a deserializer fill the
 * properties, and the three-argument one sets them all at once.
 */
namespace NordeRo.GlobalBooker.ResponseData
{
    public class DataStampedResponse<TData>
    {
        /// <summary>
        /// Numbers are explicit; Newtonsoft writes enums as integers by default, so changing them
        /// changes the wire values.
        /// </summary>
        public enum InSyncCode
        {
            Unknown = 0,
            Yes = 1,
            No = 2,
            Ignore = 3
        }

        public DataStampedResponse() { }

        public DataStampedResponse(TData data, InSyncCode inSync, string dataStamp)
        {
            this.Data = data;
            this.InSync = inSync;
            this.DataStamp = dataStamp;
        }

        public TData Data { get; set; }
        public InSyncCode InSync { get; set; }
        public string DataStamp { get; set; }
    }

}
