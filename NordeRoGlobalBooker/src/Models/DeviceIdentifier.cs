/*
 * Supplies a device ID, read from GlobalBookerModel.Instance on every access, and a fixed device
 * type of Android.
 */
namespace NordeRo.GlobalBooker.Models
{
    public class DeviceIdentifier
    {
        public string DeviceID
        {
            get
            {
                return GlobalBookerModel.Instance.DeviceID;
            }
        }

        public string DeviceType
        {
            get
            {
                return "Android";
            }
        }
    }
}
