/*
 * Describes one data field with a description, a mandatory flag, a PlaceTagDataType and its
 * content, and supports cloning.
 */
using System;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Models
{
    public class DataField:ICloneable
    {
        public string Description
        {
            get;
            set;
        }

        public bool IsMandatory
        {
            get;
            set;
        }

        public PlaceTagDataType DataType
        {
            get;
            set;
        }

        public string FieldContent
        {
            get;
            set;
        }

        /// <summary>
        /// Null strings stay null through the ?. operator; Clone returns object, so as string casts
        /// it back.
        /// </summary>
        public object Clone()
        {
            var clone = new DataField();
            clone.Description = Description?.Clone() as string;
            clone.IsMandatory = IsMandatory;
            clone.DataType = DataType;
            clone.FieldContent = FieldContent?.Clone() as string;
            return clone;
        }
    }
}
