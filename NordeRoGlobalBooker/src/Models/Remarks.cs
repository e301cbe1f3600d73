using System.Collections.Generic;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The remarks a customer can give the driver for a pickup, taken from the remarks reply.
    /// </summary>
    public class Remarks
    {
        public Remarks(RemarksData remarks)
        {
            Pickup = remarks?.Pickup;
        }

        public List<NameIdentifierPair> Pickup { get; }
    }
}
