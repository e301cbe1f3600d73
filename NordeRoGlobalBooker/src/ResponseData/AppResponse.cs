namespace NordeRo.GlobalBooker.ResponseData
{
    /// <summary>
    /// The envelope of every reply of the booking service: the status header and the data.
    /// </summary>
    public class AppResponse<T>
    {
        public ResponseHeader Header { get; set; }

        public T Data { get; set; }
    }
}
