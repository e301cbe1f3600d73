/*
 * Wraps one string Value in a class marked serializable, with no further logic.
 */
using System;
namespace NordeRo.GlobalBooker.Models
{
    [SerializableAttribute]
    public class RCCI
    {
        public string Value { get; set; }
    }
}
