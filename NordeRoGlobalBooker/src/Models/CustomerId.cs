/*
 * Serializable holder wrapping a customer identifier in one settable string.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
    [Serializable]
    public class CustomerId
    {
        public string Value
        {
            get; set;
        }
    }
}
