/*
 * Entity carrying only its int key DeviceID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Device
    {
        public int DeviceID { get; set; }
    }
}
