using System;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// An operator the customer can call.
    /// </summary>
    public class ServiceProviderDetails : ICloneable
    {
        public string ContactNo { get; set; }

        public object Clone()
        {
            return new ServiceProviderDetails
            {
                ContactNo = ContactNo?.Clone() as string
            };
        }
    }
}
