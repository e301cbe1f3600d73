using System;
using System.Collections.Generic;
using NordeRo.GlobalBooker.Extensions;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Object to hold data values which map to remark codes
    /// </summary>
    public class RemarksData : ICloneable
    {
        /// <summary>
        /// Gets or sets the list of NameIdentifierPairs containing Pickup values.
        /// </summary>
        /// <value>The pickup.</value>
        public List<NameIdentifierPair> Pickup { get; set; }

        /// <summary>
        /// Gets or sets the list of NameIdentifierPairs containing Destination values.
        /// </summary>
        /// <value>The destination.</value>
        public List<NameIdentifierPair> Destination { get; set; }

        /// <summary>
        /// Gets or sets the list of NameIdentifierPairs containing Payment values.
        /// </summary>
        /// <value>The payment.</value>
        public List<NameIdentifierPair> Payment { get; set; }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        public object Clone()
        {
            // Each list is cloned separately so the copy can be edited without changing this
            // instance; a null list stays null in the copy.
            var remarksData = new RemarksData();
            remarksData.Pickup = Pickup?.Clone();
            remarksData.Destination = Destination?.Clone();
            remarksData.Payment = Payment?.Clone();
            return remarksData;
        }
    }
}
