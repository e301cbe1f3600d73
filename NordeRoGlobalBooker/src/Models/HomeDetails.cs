
/*
 * Groups app details and system group details into one object.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class HomeDetails
    {
        public AppDetails AppDetails { get; set; }
        public SystemGroupDetails GroupDetails { get; set; }
    }
}
