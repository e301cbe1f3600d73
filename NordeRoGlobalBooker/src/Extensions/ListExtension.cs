/*
 * Deep-copies a list by calling Clone on each item and casting back to T; a null list returns
 * null, and null items stay null.
 */
using System.Collections.Generic;
using System.Linq;

namespace NordeRo.GlobalBooker.Extensions
{
    public static class ListExtension
    {
        public static List<T> Clone<T>(this List<T> oldList) where T : System.ICloneable
        {
            return oldList?.Select(item => (T)item?.Clone()).ToList();
        }
    }
}
