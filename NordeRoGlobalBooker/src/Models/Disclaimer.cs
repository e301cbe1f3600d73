/*
 * Holds a disclaimer's Data text and its DataStamp, both plain settable strings.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class Disclaimer
    {
        public string Data
        {
            get;
            set;
        }

        public string DataStamp
        {
            get;
            set;
        }
    }
}
